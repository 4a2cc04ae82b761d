/*
 * Works out the subject line for an outgoing message from two persisted settings: a generation
 * mode and a text mask of at most 256 characters. CalculateSubject takes the first document of the
 * message's first attachment and switches on the mode. In mask mode it passes the template to
 * GenerateSubjectByMask, which replaces each ${name} placeholder in turn with a value from
 * FilenameGenerator for that document. Every stored value lives in _data, keyed by the names in
 * Fields.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using ixneVio.Api;
using Quavito.Eva.Core;
using System.Text.RegularExpressions;  

namespace ixneVio.Data
{
    [ManagedClass(Application = typeof(Application))]
    [Table("SubjectGenerator", typeof(SubjectGenerator))]
    [PersistentClass("SubjectGenerator", typeof(InstanceTable))]
    public class SubjectGenerator
    {   
        [DataField]
        private IData _data;
        public class Fields {
            internal const string Oid = "Oid";
            public const string SubjectGeneration = "SubjectGeneration";
            public const string SubjectMask = "SubjectMask";
        }
        [Column("Oid", Mandatory = true, Oid = true)]
        [PersistentField("Oid")]
        [ManagedField(Mandatory=true)]
        private System.Guid Oid
        {
            get
            {
                return (System.Guid)_data[Fields.Oid];
            }
            set
            {
                _data[Fields.Oid] = value;
            }
        }
        public Application Application
        {
            get
            {
                return (Application)_data.Application;
            }
        }

        [Column(Fields.SubjectGeneration)]
        [PersistentField(Fields.SubjectGeneration)]
        [ManagedField(Default = FilenameGenerationType.Default)]
        public FilenameGenerationType SubjectGeneration
        {
            get
            {
                return (FilenameGenerationType)_data[Fields.SubjectGeneration];
            }
            set
            {
                _data[Fields.SubjectGeneration] = value;
            }
        }

        [Column("SubjectMask", DimensionOne = 256)]
        [PersistentField("SubjectMask")]
        [ManagedField()]
        public string SubjectMask
        {
            get
            {
                return (string)_data[Fields.SubjectMask];
            }
            set
            {
                _data[Fields.SubjectMask] = value;
            }
        }

        /// <summary>
        /// Returns msg.Subject unchanged for Default and for any mode the switch does not list;
        /// only FromSource and ByMask can replace it.
        /// </summary>
        public string CalculateSubject(Message msg)
        {
            FilenameGenerationType subjGen = SubjectGeneration;
            string resultMsgSubj = msg.Subject;

            // Only the first document of the first interchange of the first attachment is used. It
            // stays null when any of those collections is empty, and is passed on as null.
            Document firstDoc = null;
            if (msg.Attachments.Count > 0)
            {
                Attachment att = msg.Attachments[0] as Attachment;
                if (att.Interchanges.Count > 0 &&
                    (att.Interchanges[0] as Interchange).Documents.Count > 0)
                {
                    firstDoc = (att.Interchanges[0] as Interchange).Documents[0] as Document;
                }
            }

            switch (subjGen)
            {
                case FilenameGenerationType.FromSource:
                    // FromSource keeps the original subject unless the document has an origin
                    // document. In that case it uses the subject of the message that carried the
                    // origin.
                    if (firstDoc != null && firstDoc.OriginDocument != null)
                    {
                        resultMsgSubj = firstDoc.OriginDocument.Interchange.Attachment.Message.Subject;
                    }
                    break;
                case FilenameGenerationType.ByMask:
                    resultMsgSubj = GenerateSubjectByMask(SubjectMask, msg, firstDoc);
                    break;
                case FilenameGenerationType.Default:
                    break;
            }
            return resultMsgSubj;
        }

        /// <summary>
        /// Expands the mask by finding the first remaining placeholder and splicing its value in,
        /// for at most 100 rounds. The search restarts on the rebuilt text, so a value that itself
        /// contains ${...} is expanded too. For mask "Order ${ Number }" the match starts at index
        /// 6 with length 11 and group 1 is "Number". The prefix is "Order " and the postfix is
        /// empty.
        /// </summary>
        private string GenerateSubjectByMask(string mask, Message msg, Document firstDoc)
        {
            // Matches ${, optional whitespace, a name without whitespace or a closing brace,
            // optional whitespace and }; group 1 captures the name.
            string pattern = @"\$\{\s*([^\s\}]+)\s*\}";
            Regex regEx = new Regex(pattern);

            string resultMsgSubj = mask;
            
            for (int i = 0; i < 100; i++)
            {
                Match match = regEx.Match(resultMsgSubj);
                if (match == null || !match.Success)
                {
                    break;
                }

                if (match.Groups.Count >= 2)
                {
                    string macro = match.Groups[1].Value;

                    string subst = String.Empty;
                    // Any exception while resolving is swallowed, so an unresolvable macro becomes
                    // an empty string rather than failing the whole subject.
                    try
                    {
                        subst = ResolveMacroValue(macro, msg, firstDoc);
                    }
                    catch
                    {
                    }

                    string prefix = String.Empty;
                    if (match.Index > 0)
                    {
                        prefix = resultMsgSubj.Substring(0, match.Index);
                    }
                    string postfix = String.Empty;
                    if (match.Index + match.Length < resultMsgSubj.Length)
                    {
                        postfix = resultMsgSubj.Substring(match.Index + match.Length);
                    }
                    resultMsgSubj = prefix + subst + postfix;
                }
            }
            return resultMsgSubj;
        }


        /// <summary>
        /// msg is not used; the value depends only on the macro name and the first document.
        /// </summary>
        private string ResolveMacroValue(string macro, Message msg, Document firstDoc)
        {
            return FilenameGenerator.GetMacroValue(macro, firstDoc);
        }
    }
}
