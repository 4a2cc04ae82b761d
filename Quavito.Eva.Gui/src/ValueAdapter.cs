using System;
using System.ComponentModel;
using Quavito.Eva.Core;


namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Represents a base class for Eva adapters that are describing &quot;simple&quot; values.
	/// </summary>
	public abstract class ValueAdapter : ControlAdapter
	{
		// Fields
		private IFormatStringProvider _formatStringProvider;
		private IMaskStringProvider _maskStringProvider;
		private IFieldFormatter _formatter;
		private IFieldParser _parser;
		private string _formatString;
		private string _maskString;

		/// <summary>
		/// Initializes a new instance of the <b>ValueAdapter</b> class.
		/// </summary>
		protected ValueAdapter() : base()
		{

		}

		/// <override />
		protected override void OnActivate()
		{
			base.OnActivate ();
			// Formatter and parser are taken from the field on each activation, replacing any
			// value set through the properties before.
			_formatter = MetaField.Formatter;
			_parser = MetaField.Parser;
			// A user format or mask string overrides the field's; otherwise the formatter is used
			// when it implements the provider interface, and the provider may be null.
			if (_formatString == null)
			{
				_formatStringProvider = MetaField.Formatter as IFormatStringProvider;
			}
			else
			{
				_formatStringProvider = new UserFormatStringProvider(_formatString);
			}
			if (_maskString == null)
			{
				_maskStringProvider = MetaField.Formatter as IMaskStringProvider;
			}
			else
			{
				_maskStringProvider = new UserMaskStringProvider(_maskString);
			}
		}

		/// <override />
		protected override void OnDeactivate()
		{
			_formatStringProvider = null;
			_maskStringProvider = null;
			_formatter = null;
			_parser = null;
			base.OnDeactivate();
		}

		#region Properties

		/// <summary>
		/// Gets or sets the format string provider.
		/// </summary>
		/// <value>The display format to override the format of the underlying meta field.</value>
		[Browsable(true)]
		[Category(Constants.AppearanceCategory)]
		[Description("Defines a special format string.")]
		[DefaultValue(null)]
		public string FormatString
		{
			get { return _formatString; }
			set
			{
				if (IsActivated)
				{
                    throw new InvalidOperationException("Property can only be changed while adapter is not activated.");
				}
				// Empty or null is rejected, so once set the override cannot be cleared back to
				// the field's own format.
				if (value == null || value.Length == 0)
				{
					throw new ArgumentNullException("value");
				}
				_formatString = value;
			}
		}

		/// <summary>
		/// Gets or sets the mask string provider.
		/// </summary>
		/// <value>The display mask to override the mask of the underlying metafield.</value>
		[Category(Constants.AppearanceCategory)]
		[Description("Defines a special mask string.")]
		[DefaultValue(null)]
		[Browsable(true)]
		public string MaskString
		{
			get { return _maskString; }
			set
			{
				if (IsActivated)
				{
					throw new InvalidOperationException("Property can only be changed while adapter is not activated.");
				}
				if (value == null || value.Length == 0)
				{
					throw new ArgumentNullException("value");
				}
				_maskString = value;
			}
		}

		/// <summary>
		/// Gets or sets the field formatter.
		/// </summary>
		/// <value>The field formatter.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFieldFormatter Formatter
		{
			get 
			{
				return _formatter;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_formatter = value;
			}
		}

		/// <summary>
		/// Gets or sets the parser.
		/// </summary>
		/// <value>The parse.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFieldParser Parser
		{
			get
			{
				return _parser;
			}
			set
			{
				_parser = value;
			}
		}

		/// <summary>
		/// Gets the format string provider.
		/// </summary>
		/// <value>The format string provider.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFormatStringProvider FormatStringProvider
		{
			get { return _formatStringProvider; }
		}

		/// <summary>
		/// Gets the mask string provider.
		/// </summary>
		/// <value>The mask string provider.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IMaskStringProvider MaskStringProvider
		{
			get { return _maskStringProvider; }
		}

		/// <override />
		protected override bool InternalGetReadOnly()
		{
			bool readOnly = false;
			// Relation fields never count as read-only here, even when not writable.
			if ((MetaField != null) && (!MetaField.IsRelation))
			{
				readOnly |= !MetaField.IsWritable;
			}
			return readOnly;
		}

		/// <override />
		protected override void OnRefreshProperties()
		{
			base.OnRefreshProperties();
			if (IsAssigned)
			{
                if ((!MetaField.IsWritable) || (!MetaField.CanChange(DataInstance)) )
				{
					Disable();
					Control.BackColor = StyleController.DisabledBackColor;
					Control.ForeColor = StyleController.DisabledForeColor;
				}
				else
				{
					// The mandatory error is only added while no edit is pending, so typing does
					// not raise it mid-edit.
					if (!IsUncommitted && IsMandatoryMessageField(MetaField, DataInstance) && !Messages.Contains(MandatoryMessage))
					{
						Messages.Add(MandatoryMessage);
					}
				}
			}
		}

		/// <override />
		protected override void OnDataChanged()
		{
			base.OnDataChanged();
			// new data instance?
			if (IsMandatoryMessageField(MetaField))
			{
				// reset?
				if (Messages.Contains(MandatoryMessage) && !IsEmpty)
				{
					Messages.Remove(MandatoryMessage);
				}
				// set?
				if (!Messages.Contains(MandatoryMessage) && IsEmpty)
				{
					Messages.Add(MandatoryMessage);
				}
			}
		}

		/// <summary>
		/// Checks whether the meta field is a mandatory message field.
		/// </summary>
		/// <param name="metaField">The meta field.</param>
		/// <returns>True if the field is a mandatory meta field.</returns>
		public static bool IsMandatoryMessageField(IMetaField metaField)
		{
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}
			bool result = false;
            // Auto-increment, relation and service-managed fields never get the mandatory message
            // because the user does not fill them in.
            if (metaField.IsMandatory && !metaField.IsRelation && !metaField.IsServiceManaged)
            {
                if (metaField.Initializer == null || metaField.Initializer.InitializerType != InitializerType.AutoIncrement)
                {
                    result = true;
                }
            }
			return result;
		}

        /// <summary>
        /// Checks wether a meta field is a mandatory message field.
        /// </summary>
        /// <param name="metaField">The meta field.</param>
        /// <returns>True if the field is a mandatory message field.</returns>
        public static bool IsMandatoryMessageField(IMetaField metaField, object dataInstance)
		{
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}
			if (dataInstance == null)
			{
				throw new ArgumentNullException("dataInstance");
			}
			bool result = false;
			if (IsMandatoryMessageField(metaField))
			{
				using (metaField.Application.ReadTransaction())
				{
					result = IsNull(metaField, dataInstance);
				}
			}
			return result;
		}

		/// <summary>
		/// Determines if metafield value is null.
		/// </summary>
		/// <param name="dataInstance">Instance to examine.</param>
		/// <param name="metaField">The meta field.</param>
		/// <returns>True or false.</returns>
		public static bool IsNull(IMetaField metaField, object dataInstance)
		{
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}
			if (dataInstance == null)
			{
				throw new ArgumentNullException("dataInstance");
			}
			bool result = false;
			// Proxy fields that are not view fields count as null only for reference types when
			// the value is null; value types never do.
			if (metaField.IsProxyField && !metaField.IsViewField)
			{
				if (!metaField.Type.IsValueType)
				{
					// hier moet ik static gebruiken omdat IValueProvider zelf in Core een field is.
					result = (null == metaField.GetValue(dataInstance));
				}
			}
			else
			{
				result = metaField.IsNull(dataInstance);
			}
			return result;
		}
		#endregion

		#region Protected Fields

		/// <summary>
		/// Gets the message that is showed when the bound field is not set.
		/// </summary>
		protected IMessage MandatoryMessage
		{
			get
			{
				// Created once and reused, so Contains and Remove find the same instance.
				if (_mandatoryMessage == null)
				{
                    string text = Application.ResolveSystemResourceString("@FieldIsMandatory");
					_mandatoryMessage = new Message(MessageType.Error, text);
				}
				return _mandatoryMessage;
			}
		}
		private IMessage _mandatoryMessage = null;

		#endregion

        /// <summary>
        /// Parses the value.
        /// </summary>
        /// <param name="formatType">Type of the format.</param>
        /// <param name="value">The value.</param>
        /// <returns>The parse result.</returns>
        protected virtual object ParseValue(FormatType formatType, string value)
        {
            var parserContext = new ParserContext(DataInstance, formatType);
            return Parser.Parse(parserContext, value);
        }

        /// <summary>
        /// Handles the parsing.
        /// </summary>
        /// <param name="value">The value to parse.</param>
        protected object ParseValue(object value)
        {
            if (IsActivated && IsAssigned && (!ReadOnly))
            {
                if (value is string)
                {
                    try
                    {
                        // While committing the text is parsed in storage format, otherwise in edit
                        // display format.
                        FormatType formatType = IsCommitting ? FormatType.Storage : FormatType.Edit;
                        if (MetaField.IsRelationship)
                        {
                            // only for relationships
                            if (!IsRefreshing)
                            {
                                // Reuses a running read transaction, else opens a write
                                // transaction; the relationship target is parsed and shown as its
                                // display text.
                                using (ITransaction transaction = (Application.IsReadTransactionRunning) ? Application.ReadTransaction() : Application.WriteTransaction())
                                {
                                    object target = ParseValue(FormatType.Storage, (string)value);
                                    IMetaClass targetClass = MetaField.Relationship.TargetClass;
                                    if (target != null)
                                    {
                                        value = targetClass.Formatter.Format(FormatType.Edit, target);
                                    }
                                    transaction.Commit();
                                }
                            }
                        }
                        else
                        {
                            value = ParseValue(formatType, (string)value);
                        }
                    }
                    catch (Exception e)
                    {
                        // Parse failures become error messages, and the unparsed value is
                        // returned.
                        Messages.Add(MessageType.Error, e.Message);
                    }
                }
            }
            return value;
        }
    }

}
