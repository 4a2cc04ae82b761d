using System;

namespace Quavito.Eva.Gui.Settings
{
	/// <summary>Defines a node in the <see cref="BaseRepository"/> tree.</summary>
	public abstract class BaseRepository : IRepository
	{
		/// <summary>Separator of the path. Is equal to <see cref="PathSeparatorChar"/>.</summary>
		public const string PathSeparator = "/";

		/// <summary>Separator of the path.</summary>
		public const char PathSeparatorChar = '/';

		#region IRepository & descendant realization

		#region Fields

		private readonly string _identity;
		private readonly SettingCollection _settings = new SettingCollection();
		private readonly RepositoryCollection _children = new RepositoryCollection();

		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="BaseRepository"/> class with the given identity.</summary>
		/// <param name="identity">the identity of the new instance.</param>
		protected BaseRepository(string identity)
		{
			if(identity == null)
			{
				throw new ArgumentNullException("identity");
			}
			// An identity equal to "/" would make a built path impossible to tell apart from the
			// root path.
			if(identity.Equals(PathSeparator))
			{
				throw new ArgumentException("Identity must not equal the path separator", "identity");
			}
			_identity = identity;
		}

		#endregion

		#region Abstracts & Private

		/// <exclude/>
		protected string GetAbsolutePath()
		{
			// A node with no parent is the root, and its path is the bare separator.
			if(Parent == null)
			{
				return PathSeparator;
			}
			// Children of the root skip the parent path so they do not start with a doubled
			// separator, e.g. "/ui" rather than "//ui".
			if(Parent == Root)
			{
				return PathSeparator + Identity;
			}
			return Parent.AbsolutePath + PathSeparator + Identity;
		}

		/// <exclude/>
		public abstract string AbsolutePath{get;}

		#endregion

		#endregion

		#region IRepository Members

		/// <summary>Gets the repository identity.</summary>
		public string Identity
		{
			get
			{
				return _identity;
			}
		}

		/// <summary>Gets whether the repository is a root one.</summary>
		public bool IsRoot
		{
			get
			{
				return Root == this;
			}
		}

		/// <summary>Gets the collection of settings registered in this repository.</summary>
		public SettingCollection Settings
		{
			get
			{
				return _settings;
			}
		}

		/// <summary>Gets whether any setting has value, stored in the repository or any child ones.</summary>
		public bool HasSettings
		{
			get
			{
				// Stops at the first child that reports settings, so a large tree is only walked
				// until something is found.
				bool result = Settings.Count > 0;
				if(!result)
				{
					foreach(IRepository child in Children)
					{
						result |= child.HasSettings;
						if(result)
						{
							break;
						}
					}
				}
				return result;
			}
		}

		/// <summary>Gets the collection of the repository child nodes.</summary>
		public RepositoryCollection Children
		{
			get
			{
				return _children;
			}
		}

		/// <summary>Creates a child repository with the given identity.</summary>
		/// <param name="identity">the identity of the new child repository.</param>
		/// <returns>the new child repository.</returns>
		public virtual IRepository CreateChild(string identity)
		{
			if(identity == null)
			{
				throw new ArgumentNullException("identity");
			}
			return new SubRepository(identity, this);
		}

		/// <summary>Returns a child with the speciified identity.</summary>
		/// <param name="identity">the identity of the child to return.</param>
		/// <returns>if succeed a child with the specified identity or <see langword="null"/> otherwise.</returns>
		public IRepository GetChild(string identity)
		{
			return Children.GetChild(identity);
		}

		/// <summary>Gets the node owner (parent or root).</summary>
		public abstract IRepository Parent{get; set;}

		/// <summary>Gets the tree root.</summary>
		public abstract IRepository Root{get;}

		/// <summary>Clears all the registered children and settings.</summary>
		public void Clear()
		{
			// Children are dropped along with their settings and are not saved first.
			Children.Clear();
			Settings.Clear();
		}

		/// <summary>Saves all the settings of the node and it's children.</summary>
		public abstract void Save();

		/// <summary>Returns the string value hold with given setting.</summary>
		/// <param name="key">the setting identifier.</param>
		/// <param name="def">the value returned in case of error.</param>
		/// <returns>the string value hold with given setting.</returns>
		public string GetString(string key, string def)
		{
			// Any failure, such as a missing key or a bad lookup, falls back to def rather than
			// throwing.
			try
			{
				object val = Settings[key];
				if(val != null && val is string)
				{
					return (string)val;
				}
				return def;
			}
			catch(Exception)
			{
				return def;
			}
		}

		/// <summary>Returns the bool value hold with given setting without value conversion.</summary>
		/// <param name="key">the setting identifier.</param>
		/// <param name="def">the value returned in case of error.</param>
		/// <returns>the bool value hold with given setting.</returns>
		public bool GetBoolean(string key, bool def)
		{
			try
			{
				object val = Settings[key];
				// Only string values are parsed; a value already stored as bool yields def. For
				// example "True" gives true, while "yes" fails to parse and gives def.
				if(val != null && val is string)
				{
					return bool.Parse((string)val);
				}
				return def;
			}
			catch(Exception)
			{
				return def;
			}
		}

		/// <summary>Returns the int value hold with given setting without value conversion.</summary>
		/// <param name="key">the setting identifier.</param>
		/// <param name="def">the value returned in case of error.</param>
		/// <returns>the int value hold with given setting.</returns>
		public int GetInt(string key, int def)
		{
			try
			{
				object val = Settings[key];
				if(val != null && val is string)
				{
					// int.Parse uses the current culture; text that overflows int throws and gives
					// def.
					return int.Parse((string)val);
				}
				return def;
			}
			catch(Exception)
			{
				return def;
			}
		}

		/// <summary>Returns the decimal value hold with given setting without value conversion.</summary>
		/// <param name="key">the setting identifier.</param>
		/// <param name="def">the value returned in case of error.</param>
		/// <returns>the decimal value hold with given setting.</returns>
		public decimal GetDecimal(string key, decimal def)
		{
			try
			{
				object val = Settings[key];
				if(val != null && val is string)
				{
					// decimal.Parse uses the current culture, so "1.5" can fail under a
					// comma-decimal culture and give def.
					return decimal.Parse((string)val);
				}
				return def;
			}
			catch(Exception)
			{
				return def;
			}
		}

		#endregion
	}
}
