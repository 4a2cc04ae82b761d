/*
 * Copies channel settings between live CoreChannel objects and ChannelDump records held in an
 * ExternalChannel. ExportChannels walks the channel list given to the ArrayList constructor inside
 * a read transaction. For each channel it copies the common settings, then dispatches on the
 * channel's type name to a per-type Export method for that type's own settings. ImportChannels
 * walks the dumps inside a write transaction, asks ImportExportHelpers.CheckIfObjectExists whether
 * a channel of the same name exists on the node, then skips it, reuses it or creates a new one,
 * and dispatches to the matching Import method. The import mode, event arguments and handler are
 * instance fields passed by reference to that helper, so any change it makes to them persists for
 * later dumps and later calls.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;
using ixneVio.ClassLib;
using Quavito.Eva.Core;
using Application = ixneVio.Data.Application;

namespace ixneVio.ImportExport
{
    /// <summary>
    /// Exports all selected CoreChannels into serializable channel dumps and imports them again
    /// </summary>
    public class ImportExportChannel
    {
        /// <summary>
        /// Handlers are kept in the field h and are never raised here; ImportChannels passes h by
        /// reference to ImportExportHelpers.CheckIfObjectExists, which decides what to do with
        /// them.
        /// </summary>
        public event DelImport OnObjectExists
        {
            // Synchronized on an instance accessor locks the whole instance, so concurrent add and
            // remove calls cannot interleave and lose a handler from h.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                h += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                h -= value;
            }
        }

        /// <summary>
        /// Starts as Ask and is passed by reference on every import check, so a mode set by the
        /// helper for one dump stays in force for the remaining dumps and for later ImportChannels
        /// calls on the same instance.
        /// </summary>
        private ImportExportRepository.Mode _importMode = ImportExportRepository.Mode.Ask;

        #region Constructor

        /// <summary>
        /// Channels der Node der Application werden verwendet
        /// </summary>
        /// <param name="app"></param>
        public ImportExportChannel(Application app)
        {
            // The channels come from the application's node, and _alChannels is left unset; only
            // the ArrayList constructor supplies the list that ExportChannels iterates.
            _etc = new ExternalChannel();
            _node = app.Node;
            _app = app;
        }

        /// <summary>
        /// Channel der übergebenen Node werden verwendet.
        /// </summary>
        /// <param name="n"></param>
        public ImportExportChannel(Node n)
        {
            // The application is taken from the node, so imports use this node's channels and
            // message boxes, while GetPartner still queries by the application's own Node.
            _etc = new ExternalChannel();
            _node = n;
            _app = n.Application;
        }

        /// <summary>
        /// Export erfolgt nur in den Channel der übergebenen ArrayList
        /// </summary>
        /// <param name="alChannels">Channelliste, die exportiert werden</param>
        public ImportExportChannel(ArrayList alChannels, Application app)
        {
            _etc = new ExternalChannel();
            // _node is not set here, yet ImportChannels reads _node.Channels, _node.MessageBoxes
            // and _node.CreateChannel, so importing needs one of the other constructors.
            _alChannels = alChannels;
            _app = app;
        }

        #endregion

        #region Export

        /// <summary>
        /// Export to external Class
        /// </summary>
        /// <returns>ExternaChannel</returns>
        public ExternalChannel ExportChannels()
        {
            // A fresh list replaces the previous one on each call. Because the same _etc object is
            // returned every time, a caller still holding an earlier result sees its ChannelListe
            // swapped for the new one.
            _etc.ChannelListe = new ArrayList();

            try
            {
                // All channel and partner reads happen inside this read transaction; the using
                // block disposes it on both normal and exceptional exit.
                using (ITransaction tr = _app.ReadTransaction())
                {
                    foreach (object o in _alChannels)
                    {
                        // Items are expected to be CoreChannel; the as cast gives null for any
                        // other item.
                        CoreChannel cc = o as CoreChannel;
                        ChannelDump cd = new ChannelDump();
                        // The dump joins the result list before its fields are filled, so it sits
                        // in the list while the type-specific copy below runs.
                        _etc.ChannelListe.Add(cd);
                        // This type name string is the only type information stored. Import feeds
                        // it to PluginManager.GetTypeByName to create a missing channel, and both
                        // switches compare it against the same fixed names.
                        cd.ChannelSystemTypeName = cc.ChannelSystemType.ToString();

                        cd.MsgBoxName = cc.MessageBox.Name;
                        cd.MSGDirection = cc.MessageDirection;
                        cd.Name = cc.Name;
                        cd.SenderValidation = cc.SenderValidation;

                        // Only the partner's name is stored. Import resolves it back through
                        // GetPartner, and a channel without a default sender leaves the dump field
                        // null.
                        if (cc.DefaultSender != null)
                        {
                            cd.DefaultSender = cc.DefaultSender.Name;
                        }

                        cd.RecipientValidation = cc.RecipientValidation;

                        if (cc.DefaultRecipient != null)
                        {
                            cd.DefaultRecipient = cc.DefaultRecipient.Name;
                        }

                        cd.AutoUncompress = cc.AutoUncompress;

                        #region Different ChannelTypes

                        // For example, a channel whose type string is
                        // "ixneVio.Data.FtpSendChannel" goes to ExportFTPSendChannel, which adds
                        // host, port, credentials and output settings. A type string matching no
                        // case leaves the dump with only the common fields above.
                        switch (cc.ChannelSystemType.ToString())
                        {
                            case "ixneVio.Data.HarddiskSendChannel":
                                ExportHarddiskSendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.HarddiskReceiveChannel":
                                ExportHarddiskReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.SmtpSendChannel":
                                ExportSmtpSendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.Pop3ReceiveChannel":
                                ExportPop3ReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.ediBOXSendChannel":
                                ExportediBOXSendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.ediBOXReceiveChannel":
                                ExportediBOXReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.HttpReceiveChannel":
                                ExportHttpReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.HttpSendChannel":
                                ExportHttpSendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.SmtpReceiveChannel":
                                ExportSmtpReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.Pop3SendChannel":
                                ExportPop3SendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.AS2ReceiveChannel":
                                ExportAS2ReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.AS2SendChannel":
                                ExportAS2SendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.FtpReceiveChannel":
                                ExportFTPReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.FtpSendChannel":
                                ExportFTPSendChannel(cd, cc);
                                break;
                        }

                        #endregion Different ChannelTypes
                    }
                }
            }
            catch (Exception e)
            {
                // The original exception is replaced by a plain Exception carrying only its
                // message, so callers see System.Exception whatever type was thrown inside.
                throw new Exception(e.Message);
            }

            return _etc;
        }

        /// <summary>
        /// The as cast relies on the switch having matched the type name first. Host, port and
        /// credentials are shared dump fields that the FTP receive, SMTP and POP3 methods also use.
        /// </summary>
        private void ExportFTPSendChannel(ChannelDump cd, CoreChannel channel)
        {
            FtpSendChannel fscc = channel.Channel as FtpSendChannel;

            cd.Host = fscc.Host;
            cd.Port = fscc.Port;
            cd.Username = fscc.Username;
            cd.Password = fscc.Password;

            cd.OutputPath = fscc.OutputPath;
            cd.FileNameHandling = fscc.FileNameHandling;
            // The dump field keeps its own spelling FileExistsHanling, and ImportFTPSendChannel
            // and ImportHarddiskSendChannel read it back under that name.
            cd.FileExistsHanling = fscc.FileExistsHandling;
        }

        private void ExportFTPReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            FtpReceiveChannel frcc = channel.Channel as FtpReceiveChannel;

            cd.Host = frcc.Host;
            cd.Port = frcc.Port;
            cd.Username = frcc.Username;
            cd.Password = frcc.Password;

            cd.InputPath = frcc.InputPath;
            cd.InputFileMask = frcc.InputFileMask;
            cd.DeleteAcceptedFiles = frcc.DeleteAcceptedFiles;
        }

        private void ExportHarddiskSendChannel(ChannelDump cd, CoreChannel channel)
        {
            HarddiskSendChannel hscc = channel.Channel as HarddiskSendChannel;

            cd.OutputPath = hscc.OutputPath;
            cd.FileNameHandling = hscc.FileNameHandling;
            cd.FileExistsHanling = hscc.FileExistsHandling;
        }

        /// <summary>
        /// FileHandling and MoveToPath are copied as they stand; the dump keeps no link between
        /// them.
        /// </summary>
        private void ExportHarddiskReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            HarddiskReceiveChannel hrcc = channel.Channel as HarddiskReceiveChannel;

            cd.InputPath = hrcc.InputPath;
            cd.InputFileMask = hrcc.InputFileMask;
            cd.FileHandling = hrcc.FileHandling;
            cd.MoveToPath = hrcc.MoveToPath;
        }

        /// <summary>
        /// MailFrom is stored in the dump field MailForm, and NotificationHash travels alongside
        /// RequestNotification; ImportSmtpSendChannel reads back exactly these fields.
        /// </summary>
        private void ExportSmtpSendChannel(ChannelDump cd, CoreChannel channel)
        {
            SmtpSendChannel sscc = channel.Channel as SmtpSendChannel;

            cd.Username = sscc.Username;
            cd.Password = sscc.Password;
            cd.Host = sscc.Host;
            cd.Port = sscc.Port;
            cd.Authentification = sscc.Authentification;

            cd.MailForm = sscc.MailFrom;
            cd.SendSingleAttachmentsAsBody = sscc.SendSingleAttachmentsAsBody;
            cd.RequestNotification = sscc.RequestNotification;
            cd.NotificationHash = sscc.NotificationHash;
            cd.UseSenderAdressAsFrom = sscc.UseSenderAddressAsFrom;
        }

        /// <summary>
        /// Only connection, authentication and deletion settings are copied; the mail-sending
        /// fields of the dump stay at their defaults for this type.
        /// </summary>
        private void ExportPop3ReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            Pop3ReceiveChannel pscc = channel.Channel as Pop3ReceiveChannel;

            cd.Username = pscc.Username;
            cd.Password = pscc.Password;
            cd.Host = pscc.Host;
            cd.Port = pscc.Port;
            cd.Authentification = pscc.Authentification;
            cd.DeleteReceivedMessages = pscc.DeleteReceivedMessages;
        }

        /// <summary>
        /// Specific eBox Infos are exported to external Channel
        /// </summary>
        /// <param name="cd"></param>
        /// <param name="channel"></param>
        private void ExportediBOXSendChannel(ChannelDump cd, CoreChannel channel)
        {
            ediBOXSendChannel ebscc = channel.Channel as ediBOXSendChannel;

            cd.SlotType = ebscc.SlotType;
            cd.SlotName = ebscc.SlotName;
        }

        /// <summary>
        /// Specific eBox Infos are exported to external Channl
        /// </summary>
        /// <param name="cd"></param>
        /// <param name="channel"></param>
        private void ExportediBOXReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            ediBOXReceiveChannel ebsrcc = channel.Channel as ediBOXReceiveChannel;

            cd.SlotType = ebsrcc.SlotType;
            cd.SlotName = ebsrcc.SlotName;
        }

        /// <summary>
        /// The URI, the TLS flag and the certificate file path are stored as they stand; the
        /// certificate file itself is not read.
        /// </summary>
        private void ExportHttpReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            HttpReceiveChannel hrcc = channel.Channel as HttpReceiveChannel;

            cd.URI = hrcc.URI;
            cd.UseTLS = hrcc.UseTLS;
            cd.CertificateFile = hrcc.CertificateFile;
        }

        private void ExportHttpSendChannel(ChannelDump cd, CoreChannel channel)
        {
            HttpSendChannel hscc = channel.Channel as HttpSendChannel;

            cd.Authenticate = hscc.Authenticate;
            cd.AuthenticateUser = hscc.AuthenticateUser;
            cd.AuthenticatePassword = hscc.AuthenticatePassword;
            cd.AuthenticateDomain = hscc.AuthenticateDomain;
            cd.MimeType = hscc.MimeType;
            cd.HttpVersion = hscc.HttpVersion;
            cd.BaseURI = hscc.BaseURI;
        }

        private void ExportSmtpReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            SmtpReceiveChannel srcc = channel.Channel as SmtpReceiveChannel;

            // The channel-specific recipient validation goes to RecipientValidationSmtp because
            // the dump's RecipientValidation already holds the CoreChannel-level value copied
            // above.
            cd.RecipientValidationSmtp = srcc.RecipientValidation;
            cd.DomailList = srcc.DomainList;
        }

        /// <summary>
        /// Only the mail-notification and sender fields are copied. Host, port and credentials are
        /// not set for this type.
        /// </summary>
        private void ExportPop3SendChannel(ChannelDump cd, CoreChannel channel)
        {
            Pop3SendChannel pscc = channel.Channel as Pop3SendChannel;

            //E-Mail Notification senden
            cd.NotificationHash = pscc.NotificationHash;
            //Pop3 settings
            cd.MailForm = pscc.MailFrom;
            //E-Mail Notification senden nach
            cd.RequestNotification = pscc.RequestNotification;
            //Sender Adresse als E-Mail Absender einsetzen
            cd.UseSenderAdressAsFrom = pscc.UseSenderAddressAsFrom;
            //Einzelene Ausgabedateien als eMail Text versenden
            cd.SendSingleAttachmentsAsBody = pscc.SendSingleAttachmentsAsBody;
        }

        private void ExportAS2ReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            AS2ReceiveChannel arcc = channel.Channel as AS2ReceiveChannel;

            //MDN Ablageverzeichnis für gesendete MDN
            cd.AS2LogPath = arcc.AS2LogPath;
            cd.SignerCertCsrFile = arcc.SignerCertCsrFile;
            cd.OwnCertPfxFile = arcc.OwnCertPfxFile;
            // The two passwords cross over: OwnCertPassword in the dump takes
            // SslServerCertPassword, and SslServerCertPassword takes OwnCertPassword.
            // ImportAS2ReceiveChannel applies the same pairing in reverse, so each value returns
            // to the property it came from.
            cd.OwnCertPassword = arcc.SslServerCertPassword;
            cd.OwnCertSubject = arcc.OwnCertSubject;
            //use SSL exportieren
            cd.UseSsl = arcc.UseSsl;
            cd.SslServerCertPfxFile = arcc.SslServerCertPfxFile;
            //SSL Server Zertifikat Password
            cd.SslServerCertPassword = arcc.OwnCertPassword;
        }

        /// <summary>
        /// The dump's RequestMDNTo and RequestSignedMdn both take the channel's RequestSignedMdn.
        /// ImportAS2SendChannel writes both back into that one property.
        /// </summary>
        private void ExportAS2SendChannel(ChannelDump cd, CoreChannel channel)
        {
            AS2SendChannel ascc = channel.Channel as AS2SendChannel;

            //AS2 URL für versenden senden
            cd.URL = ascc.Url;
            cd.AS2Sender = ascc.AS2Sender;
            cd.ContentType = ascc.ContentType;
            cd.UseSenderAdressAsFrom = ascc.UseSenderAddressAsFrom;
            //AS2 Log path
            cd.AS2LogPath = ascc.AS2LogPath;
            cd.RequestMDNTo = ascc.RequestSignedMdn;
            cd.SendFromANToHeaders = ascc.SendFromAnToHeaders;
            cd.AsynchronousReceipTo = ascc.AsynchronousReceiptTo;
            cd.UseInternalZipCompression = ascc.UseInternalZLibCompression;

            //signed mdn
            cd.RequestSignedMdn = ascc.RequestSignedMdn;
            //signing zert
            cd.SigningCertPfxFile = ascc.SigningCertPfxFile;
            cd.SigningCertPassword = ascc.SigningCertPassword;
            cd.SslClientCertPfxFile = ascc.SslClientCertPfxFile;
            cd.SslClientCertPassword = ascc.SslClientCertPassword;
            cd.RecipientCertCerFile = ascc.RecipientCertCerFile;
            cd.SignMessage = ascc.SignMessage;
            cd.CryptMessageAlgorithm = ascc.CryptMessageAlgorithm;
            cd.AcceptServerCertCerFile = ascc.AcceptServerCertCerFile;
            cd.SigningCertSubject = ascc.SslClientCertSubject;
            cd.SslClientCertSubject = ascc.SslClientCertSubject;
        }

        #endregion Export

        #region Import

        /// <summary>
        /// Import Channels from external Class
        /// is called with externalchannel Class
        /// </summary>
        /// <param name="etc"></param>
        public void ImportChannels(ExternalChannel etc)
        {
            // Holds the helper's answer for the current dump, which is then combined with the
            // import mode and the event arguments.
            bool blOverWrite = false;

            //new: if etc = null go back
            if (etc == null)
            {
                // A null dump set returns before any transaction is opened, so nothing is read or
                // written.
                return;
            }

            try
            {
                // One write transaction covers every dump, so all channels are committed together
                // at the end of the loop.
                using (ITransaction tr = _app.WriteTransaction())
                {
                    foreach (ChannelDump cd in etc.ChannelListe)
                    {
                        // Cleared for each dump so that an existing channel found for the previous
                        // dump cannot be taken for the current one.
                        _o = null;

                        // Looks for a channel in _node.Channels whose Name equals the dump's name.
                        // The found object comes back through _o, and the event arguments, mode
                        // and handler are passed by reference so the helper can update them.
                        blOverWrite = ImportExportHelpers.CheckIfObjectExists(_node.Channels, "Name",
                            cd.Name, _app, ref _o,
                            ref _importEventArgs, ref _importMode, ref h, this);

                        // A dump is skipped when the helper returns true and either the mode is
                        // NeverOverwrite or the event arguments carry No. Otherwise an existing
                        // channel in _o is reused, and its settings are overwritten below.
                        if (blOverWrite == true && _importMode == ImportExportRepository.Mode.NeverOverwrite)
                        {
                            continue;
                        }
                        else if (blOverWrite == true && _importEventArgs.No == true)
                        {
                            continue;
                        }

                        //Wenn das Object bereits existiert z.B InitObject = Objekt wird neu eingelesen!
                        CoreChannel cc = _o as CoreChannel;

                        //Wenn das Object nicht existiert, wird ein neues Objekt angelegt
                        if (cc == null)
                        {
                            // When no channel was found, or the found object is not a CoreChannel,
                            // a new channel is created from the stored type name.
                            cc = _node.CreateChannel(PluginManager.GetTypeByName(cd.ChannelSystemTypeName));
                        }

                        // The message box is found by name among the node's message boxes and
                        // assigned as it is, so a result that is not a MessageBox becomes null
                        // through the as cast.
                        MessageBox mb = _app.FindObject(_node.MessageBoxes, "Name", cd.MsgBoxName) as MessageBox;
                        cc.MessageBox = mb;
                        cc.MessageDirection = cd.MSGDirection;
                        cc.Name = cd.Name;
                        cc.SenderValidation = cd.SenderValidation;

                        // The default sender changes only when the dump names one and a partner of
                        // that name exists. A reused channel otherwise keeps its current value.
                        // The default recipient below follows the same rule.
                        if (cd.DefaultSender != null)
                        {
                            Partner defaultSenderPartner = GetPartner(cd.DefaultSender);
                            if (defaultSenderPartner != null)
                            {
                                cc.DefaultSender = defaultSenderPartner;
                            }
                        }

                        cc.RecipientValidation = cd.RecipientValidation;

                        if (cd.DefaultRecipient != null)
                        {
                            Partner defaultRecipientPartner = GetPartner(cd.DefaultRecipient);
                            if (defaultRecipientPartner != null)
                            {
                                cc.DefaultRecipient = defaultRecipientPartner;
                            }
                        }

                        cc.AutoUncompress = cd.AutoUncompress;

                        #region Different ChannelTypes

                        // This switch uses the same names as the export switch. A dump whose type
                        // name matches no case gets only the common settings.
                        switch (cd.ChannelSystemTypeName)
                        {
                            case "ixneVio.Data.HarddiskSendChannel":
                                ImportHarddiskSendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.HarddiskReceiveChannel":
                                ImportHarddiskReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.SmtpSendChannel":
                                ImportSmtpSendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.Pop3ReceiveChannel":
                                ImportPop3ReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.ediBOXSendChannel":
                                ImportediBOXSendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.ediBOXReceiveChannel":
                                ImportediBOXReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.HttpReceiveChannel":
                                ImportHttpReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.HttpSendChannel":
                                ImportHttpSendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.SmtpReceiveChannel":
                                ImportSmtpReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.Pop3SendChannel":
                                ImportPop3SendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.AS2ReceiveChannel":
                                ImportAS2ReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.AS2SendChannel":
                                ImportAS2SendChannel(cd, cc);
                                break;

                            case "ixneVio.Data.FtpReceiveChannel":
                                ImportFTPReceiveChannel(cd, cc);
                                break;

                            case "ixneVio.Data.FtpSendChannel":
                                ImportFTPSendChannel(cd, cc);
                                break;
                        }

                        #endregion Different ChannelTypes
                    }

                    // Commit is reached only after every dump has been handled; an exception
                    // leaves the using block before it.
                    tr.Commit();
                }
            }
            catch (Exception e)
            {
                // Wrapped the same way as in ExportChannels, keeping only the message.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Gets a partner with the specified name
        /// </summary>
        /// <param name="partnerName">name of the partner to get</param>
        /// <returns></returns>
        private Partner GetPartner(string partnerName)
        {
            //Suche den datensatz in der Datenbank
            Quavito.Eva.Core.Persistence.Query query = _app.CreateQuery(typeof(Partner));
            // The == and & operators here build query criteria, not booleans. The match requires
            // the partner's Node to be the application's node and its Name to equal partnerName.
            Quavito.Eva.Core.Persistence.Criterions.QueryElement crit =
                query.Field("Node") == _app.Node &
                query.Field("Name") == partnerName;

            query.Criterion = crit;

            Quavito.Collections.IReadSet result = query.Execute();

            // When several partners match, the first row of the result set is returned; when none
            // match, the method returns null, and the caller then keeps the channel's current
            // partner.
            if (result.Count > 0)
            {
                return result[0] as Partner;
            }

            return null;
        }

        /// <summary>
        /// Mirrors ExportFTPSendChannel field for field; the as cast relies on the channel having
        /// been created or found with the matching type.
        /// </summary>
        private void ImportFTPSendChannel(ChannelDump cd, CoreChannel channel)
        {
            FtpSendChannel fscc = channel.Channel as FtpSendChannel;

            fscc.Host = cd.Host;
            fscc.Port = cd.Port;
            fscc.Username = cd.Username;
            fscc.Password = cd.Password;

            fscc.OutputPath = cd.OutputPath;
            fscc.FileNameHandling = cd.FileNameHandling;
            fscc.FileExistsHandling = cd.FileExistsHanling;
        }

        private void ImportFTPReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            FtpReceiveChannel frcc = channel.Channel as FtpReceiveChannel;

            frcc.Host = cd.Host;
            frcc.Port = cd.Port;
            frcc.Username = cd.Username;
            frcc.Password = cd.Password;

            frcc.InputPath = cd.InputPath;
            frcc.InputFileMask = cd.InputFileMask;
            frcc.DeleteAcceptedFiles = cd.DeleteAcceptedFiles;
        }

        private void ImportHarddiskSendChannel(ChannelDump cd, CoreChannel channel)
        {
            HarddiskSendChannel hscc = channel.Channel as HarddiskSendChannel;

            hscc.OutputPath = cd.OutputPath;
            hscc.FileNameHandling = cd.FileNameHandling;
            hscc.FileExistsHandling = cd.FileExistsHanling;
        }

        /// <summary>
        /// FileHandling and MoveToPath are written back exactly as exported, with no check between
        /// them.
        /// </summary>
        private void ImportHarddiskReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            HarddiskReceiveChannel hrcc = channel.Channel as HarddiskReceiveChannel;

            hrcc.InputPath = cd.InputPath;
            hrcc.InputFileMask = cd.InputFileMask;
            hrcc.FileHandling = cd.FileHandling;
            hrcc.MoveToPath = cd.MoveToPath;
        }

        /// <summary>
        /// Reads MailForm and the other shared mail fields that ExportSmtpSendChannel filled.
        /// </summary>
        private void ImportSmtpSendChannel(ChannelDump cd, CoreChannel channel)
        {
            SmtpSendChannel sscc = channel.Channel as SmtpSendChannel;

            sscc.Username = cd.Username;
            sscc.Password = cd.Password;
            sscc.Host = cd.Host;
            sscc.Port = cd.Port;
            sscc.Authentification = cd.Authentification;
            sscc.MailFrom = cd.MailForm;
            sscc.SendSingleAttachmentsAsBody = cd.SendSingleAttachmentsAsBody;
            sscc.RequestNotification = cd.RequestNotification;
            sscc.NotificationHash = cd.NotificationHash;
            sscc.UseSenderAddressAsFrom = cd.UseSenderAdressAsFrom;
        }

        /// <summary>
        /// Writes back only the fields ExportPop3ReceiveChannel stored.
        /// </summary>
        private void ImportPop3ReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            Pop3ReceiveChannel pscc = channel.Channel as Pop3ReceiveChannel;

            pscc.Username = cd.Username;
            pscc.Password = cd.Password;
            pscc.Host = cd.Host;
            pscc.Port = cd.Port;
            pscc.Authentification = cd.Authentification;
            pscc.DeleteReceivedMessages = cd.DeleteReceivedMessages;
        }

        private void ImportediBOXSendChannel(ChannelDump cd, CoreChannel channel)
        {
            ediBOXSendChannel ebscc = channel.Channel as ediBOXSendChannel;

            ebscc.SlotType = cd.SlotType;
            ebscc.SlotName = cd.SlotName;
        }

        private void ImportediBOXReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            ediBOXReceiveChannel ebsrcc = channel.Channel as ediBOXReceiveChannel;

            ebsrcc.SlotType = cd.SlotType;
            ebsrcc.SlotName = cd.SlotName;
        }

        /// <summary>
        /// The certificate path is restored as text; whether the file exists is not checked here.
        /// </summary>
        private void ImportHttpReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            HttpReceiveChannel hrcc = channel.Channel as HttpReceiveChannel;

            hrcc.URI = cd.URI;
            hrcc.UseTLS = cd.UseTLS;
            hrcc.CertificateFile = cd.CertificateFile;
        }

        private void ImportHttpSendChannel(ChannelDump cd, CoreChannel channel)
        {
            HttpSendChannel hscc = channel.Channel as HttpSendChannel;

            hscc.Authenticate = cd.Authenticate;
            hscc.AuthenticateUser = cd.AuthenticateUser;
            hscc.AuthenticatePassword = cd.AuthenticatePassword;
            hscc.AuthenticateDomain = cd.AuthenticateDomain;
            hscc.MimeType = cd.MimeType;
            hscc.HttpVersion = cd.HttpVersion;
            hscc.BaseURI = cd.BaseURI;
        }

        private void ImportSmtpReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            SmtpReceiveChannel srcc = channel.Channel as SmtpReceiveChannel;

            // RecipientValidationSmtp, not RecipientValidation, feeds the channel-specific
            // property, which keeps it apart from the CoreChannel-level value set earlier.
            srcc.RecipientValidation = cd.RecipientValidationSmtp;
            srcc.DomainList = cd.DomailList;
        }

        private void ImportPop3SendChannel(ChannelDump cd, CoreChannel channel)
        {
            Pop3SendChannel pscc = channel.Channel as Pop3SendChannel;

            //E-Mail Notification senden
            pscc.NotificationHash = cd.NotificationHash;
            //Pop3 settings
            pscc.MailFrom = cd.MailForm;
            //E-Mail Notification senden nach
            pscc.RequestNotification = cd.RequestNotification;
            //Sender Adresse als E-Mail Absender einsetzen
            pscc.UseSenderAddressAsFrom = cd.UseSenderAdressAsFrom;
            //Einzelene Ausgabedateien als eMail Text versenden
            pscc.SendSingleAttachmentsAsBody = cd.SendSingleAttachmentsAsBody;
        }

        private void ImportAS2ReceiveChannel(ChannelDump cd, CoreChannel channel)
        {
            AS2ReceiveChannel arcc = channel.Channel as AS2ReceiveChannel;

            //MDN Ablageverzeichnis für gesendete MDN
            arcc.AS2LogPath = cd.AS2LogPath;
            arcc.SignerCertCsrFile = cd.SignerCertCsrFile;
            arcc.OwnCertPfxFile = cd.OwnCertPfxFile;
            // Reverses the password crossing made in ExportAS2ReceiveChannel, so each stored
            // password goes back to its source property.
            arcc.SslServerCertPassword = cd.OwnCertPassword;
            arcc.OwnCertSubject = cd.OwnCertSubject;
            arcc.UseSsl = cd.UseSsl;
            arcc.SslServerCertPfxFile = cd.SslServerCertPfxFile;
            //SSL Server Zertifikat Password
            arcc.OwnCertPassword = cd.SslServerCertPassword;
        }

        /// <summary>
        /// Fields are assigned in order, so where two dump fields target the same property, the
        /// later assignment decides the final value.
        /// </summary>
        private void ImportAS2SendChannel(ChannelDump cd, CoreChannel channel)
        {
            AS2SendChannel ascc = channel.Channel as AS2SendChannel;

            //AS2 URL für versenden senden
            ascc.Url = cd.URL;
            ascc.AS2Sender = cd.AS2Sender;
            ascc.ContentType = cd.ContentType;
            ascc.UseSenderAddressAsFrom = cd.UseSenderAdressAsFrom;
            //AS2 Log path
            ascc.AS2LogPath = cd.AS2LogPath;
            ascc.RequestSignedMdn = cd.RequestMDNTo;
            ascc.SendFromAnToHeaders = cd.SendFromANToHeaders;
            ascc.AsynchronousReceiptTo = cd.AsynchronousReceipTo;
            ascc.UseInternalZLibCompression = cd.UseInternalZipCompression;


            //signed mdn
            ascc.RequestSignedMdn = cd.RequestSignedMdn;
            //signing zert
            ascc.SigningCertPfxFile = cd.SigningCertPfxFile;
            ascc.SigningCertPassword = cd.SigningCertPassword;
            ascc.SslClientCertPfxFile = cd.SslClientCertPfxFile;
            ascc.SslClientCertPassword = cd.SslClientCertPassword;
            ascc.RecipientCertCerFile = cd.RecipientCertCerFile;
            ascc.SignMessage = cd.SignMessage;
            ascc.CryptMessageAlgorithm = cd.CryptMessageAlgorithm;
            ascc.AcceptServerCertCerFile = cd.AcceptServerCertCerFile;
            ascc.SslClientCertSubject = cd.SigningCertSubject;
            ascc.SslClientCertSubject = cd.SslClientCertSubject;
        }

        #endregion Import

        #region Private Member

        /// <summary>
        /// Handler list guarded by the synchronized accessors of OnObjectExists and handed by
        /// reference to the import helper.
        /// </summary>
        private DelImport h;
        /// <summary>
        /// Created in every constructor and reused across ExportChannels calls.
        /// </summary>
        private ExternalChannel _etc;
        private Application _app;
        /// <summary>
        /// Supplies the channels, message boxes and channel factory used during import.
        /// </summary>
        private Node _node;
        /// <summary>
        /// Filled by the import helper; its No flag tells ImportChannels to skip an existing
        /// channel.
        /// </summary>
        private ImportArgs _importEventArgs;
        /// <summary>
        /// Set only by the ArrayList constructor and iterated by ExportChannels.
        /// </summary>
        private ArrayList _alChannels;
        //object to check if object already exists
        private object _o;

        #endregion Private Member
    }
}
