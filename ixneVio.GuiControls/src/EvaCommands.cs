/*
 * Attaches GUI command objects to the metadata of the data model. Each Register method resolves
 * one or more meta classes from context.App by their data type and may look up a named meta field
 * on them. It then adds new command instances to that class's or field's DefinedCommands.
 * ConfigureMetaCommands runs every registration in a fixed sequence, starting with the delete
 * commands, which ConfigureRegisterDeleteCommands adds only when the user's view mode is Readable.
 * ConfigureDeregisterDeleteCommands mirrors the four delete registrations by passing freshly built
 * command instances to Remove, and the class itself keeps no state.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Services.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

namespace ixneVio.GuiControls
{
    /// <summary>
    /// Static-only helper. All state it touches belongs to the meta classes reached through
    /// GuiControlContext.App, so running a registration twice calls Add twice on the same lists.
    /// </summary>
    public class EvaCommands
    {
        /// <summary>
        /// Adds the four groups of delete commands only for a user whose ViewMode is Readable. For
        /// any other mode it returns before touching any meta class.
        /// </summary>
        public static void ConfigureRegisterDeleteCommands(GuiControlContext context)
        {
            // The view mode is read inside a read transaction. The using block disposes the
            // transaction on the early return as well, and the registrations below run only after
            // it has closed.
            using (context.App.ReadTransaction())
            {
                if (context.App.User.ViewMode != ixneVio.Data.ViewMode.Readable)
                    return;
            }
            // Two of these calls add to the same Location class list, so their order decides the
            // order of those two delete commands in it.
            RegisterDeleteRuntimeSession(context);
            RegisterDeleteLocationArticle(context);
            RegisterDeleteEventlistener(context);
            RegisterAllDeleteLocationArticles(context);
        }
        /// <summary>
        /// Undoes ConfigureRegisterDeleteCommands without checking the view mode or opening a
        /// transaction. Each helper builds a new command of the same type and constructor argument
        /// and passes it to Remove, so what gets removed depends on how DefinedCommands matches
        /// that new instance against the stored one.
        /// </summary>
        public static void ConfigureDeregisterDeleteCommands(GuiControlContext context)
        {
            DeRegisterDeleteRuntimeSession(context);
            DeRegisterDeleteLocationArticle(context);
            DeRegisterDeleteEventlistener(context);
            DeRegisterDeleteAllLocationArticle(context);

        }

        /// <summary>
        /// Attaches the runtime-session delete command to the ActiveSessions field of the
        /// Application meta class, not to the class itself. The command is still constructed with
        /// the owning Application class rather than the field.
        /// </summary>
        private static void RegisterDeleteRuntimeSession(GuiControlContext context)
        {
            // The App indexer resolves the meta class from the CLR type of the data class, and the
            // field below is found by its string name, so renaming the data member means changing
            // this key as well.
            IMetaClass applicationClass = context.App[typeof(ixneVio.Data.Application)];
            IMetaField activeSessionField = applicationClass.
                MetaFields["ActiveSessions"];

            activeSessionField.DefinedCommands.Add(new ixneVio.GuiControls.Commands.DeleteRuntimeSessionCommand(applicationClass));
        }
        /// <summary>
        /// Adds DeleteLocationArticlesCommand at class level on Location.
        /// RegisterAllDeleteLocationArticles adds a second delete command to this same list right
        /// after it.
        /// </summary>
        private static void RegisterDeleteLocationArticle(GuiControlContext context)
        {
            IMetaClass locationClass = context.App[typeof(ixneVio.Data.Location)];
            locationClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DeleteLocationArticlesCommand(locationClass));

        }
        /// <summary>
        /// Registers two delete commands for event listeners. The per-item one goes on the
        /// CoreEventListener class, and the delete-all one goes on the Node's EventListeners field
        /// and receives the Node class as its argument.
        /// </summary>
        private static void RegisterDeleteEventlistener(GuiControlContext context)
        {
            IMetaClass nodeClass = context.App[typeof(ixneVio.Data.Node)];
            IMetaClass eventListenerClass = context.App[typeof(ixneVio.Data.CoreEventListener)];
            IMetaField eventListenersField = nodeClass.
                MetaFields["EventListeners"];
            eventListenerClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DeleteEventListenerCommand(eventListenerClass));
            eventListenersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DeleteAllEventListenersCommand(nodeClass));
        }
        /// <summary>
        /// Completes the Location delete pair; this command lands after
        /// DeleteLocationArticlesCommand in the Location class list.
        /// </summary>
        private static void RegisterAllDeleteLocationArticles(GuiControlContext context)
        {
            IMetaClass locationClass = context.App[typeof(ixneVio.Data.Location)];
            locationClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DeleteAllLocationArticlesCommand(locationClass));

        }

        /// <summary>
        /// Repeats the ActiveSessions lookup instead of keeping the field from registration. It
        /// relies on the same App indexer and field name returning the metadata that holds the
        /// registered command.
        /// </summary>
        private static void DeRegisterDeleteRuntimeSession(GuiControlContext context)
        {
            IMetaClass applicationClass = context.App[typeof(ixneVio.Data.Application)];
            IMetaField activeSessionField = applicationClass.MetaFields["ActiveSessions"];
            activeSessionField.DefinedCommands.Remove(new ixneVio.GuiControls.Commands.DeleteRuntimeSessionCommand(applicationClass));
            
        }
        /// <summary>
        /// Counterpart of RegisterDeleteLocationArticle, using the same Location class as
        /// constructor argument.
        /// </summary>
        private static void DeRegisterDeleteLocationArticle(GuiControlContext context)
        {
            IMetaClass locationClass = context.App[typeof(ixneVio.Data.Location)];
            locationClass.DefinedCommands.Remove(new ixneVio.GuiControls.Commands.DeleteLocationArticlesCommand(locationClass));

        }
        /// <summary>
        /// Removes both event listener delete commands, matching the two Add calls in
        /// RegisterDeleteEventlistener with the same constructor arguments and targets.
        /// </summary>
        private static void DeRegisterDeleteEventlistener(GuiControlContext context)
        {
            IMetaClass nodeClass = context.App[typeof(ixneVio.Data.Node)];
            IMetaClass eventListenerClass = context.App[typeof(ixneVio.Data.CoreEventListener)];
            IMetaField eventListenersField = nodeClass.MetaFields["EventListeners"];
            eventListenerClass.DefinedCommands.Remove(new ixneVio.GuiControls.Commands.DeleteEventListenerCommand(eventListenerClass));
            eventListenersField.DefinedCommands.Remove(new ixneVio.GuiControls.Commands.DeleteAllEventListenersCommand(nodeClass));

        }

        /// <summary>
        /// Counterpart of RegisterAllDeleteLocationArticles.
        /// </summary>
        private static void DeRegisterDeleteAllLocationArticle(GuiControlContext context)
        {
            IMetaClass locationClass = context.App[typeof(ixneVio.Data.Location)];
            locationClass.DefinedCommands.Remove(new ixneVio.GuiControls.Commands.DeleteAllLocationArticlesCommand(locationClass));

        }






        /// <summary>
        /// Runs every registration once. The delete step may return early, but that return only
        /// leaves ConfigureRegisterDeleteCommands, so the remaining registrations still run.
        /// Several calls add to the same Node, Partner, TypeRepository, Location, LookupTable or
        /// field lists, so this sequence fixes the order in which commands appear in each list.
        /// </summary>
        public static void ConfigureMetaCommands(GuiControlContext context)
        {
            ConfigureRegisterDeleteCommands(context);
            RegisterStartTemplateImportWizard(context);
            RegisterExportSystemDumps(context);
            RegisterMessageBox(context);
            RegisterLocation(context);
            RegisterRepository(context);
            RegisterRecognizer(context);
            RegisterChannel(context);
            RegisterEventlistener(context);
            RegisterValueProvider(context);
            RegisterLookupTableType(context);
            RegisterLookupTable(context);
            RegisterSystemPartner(context);
            RegisterTradingPartner(context);
            RegisterTemplatePartner(context);
            RegisterLoadLookupValues(context);
            RegisterLookupTableValues(context);
            RegisterReader(context);
            RegisterWriter(context);
            RegisterContainerizer(context);
            RegisterAnalyzer(context);
            RegisterEntityType(context);
            RegisterMap(context);
            RegisterJob(context);
            RegisterLoadIniFiles(context);
            RegisterVarDef(context);
        }




        /// <summary>
        /// Class-level command on Node that starts the template import wizard.
        /// RegisterExportSystemDumps adds to the same Node list directly after it.
        /// </summary>
        private static void RegisterStartTemplateImportWizard(GuiControlContext context)
        {
            IMetaClass nodeClass = context.App[typeof(ixneVio.Data.Node)];
            nodeClass.DefinedCommands.Add(new ixneVio.GuiControls.Commands.StartTemplateImportWizard(nodeClass));
        }
        /// <summary>
        /// Adds the system dump export command to the Node class list, following the wizard
        /// command.
        /// </summary>
        private static void RegisterExportSystemDumps(GuiControlContext context)
        {
            IMetaClass nodeClass = context.App[typeof(Data.Node)];
            nodeClass.DefinedCommands.Add(
            new ixneVio.GuiControls.Commands.ExportSystemDumpsCommand(nodeClass)); 

        }

       
        /// <summary>
        /// Pairs item and collection commands for message boxes. The dump and message-deletion
        /// commands go on each MessageBox, while the load and dump-all commands go on the Node's
        /// MessageBoxes field.
        /// </summary>
        private static void RegisterMessageBox(GuiControlContext context)
        {
            IMetaClass messageBoxClass =
                context.App[typeof(ixneVio.Data.MessageBox)];
            messageBoxClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpMessageBoxCommand(messageBoxClass));
            // The deletor is built from the Messages meta field rather than from a meta class,
            // unlike every other command constructed in this class.
            messageBoxClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.MessageBoxMessageDeletor(messageBoxClass.MetaFields["Messages"])); 

            IMetaClass nodeClass = context.App[typeof(ixneVio.Data.Node)];
            IMetaField messageBoxesField =
                nodeClass.MetaFields["MessageBoxes"];
            messageBoxesField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadMessageBoxCommand(nodeClass));
            messageBoxesField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpMessageBoxesCommand(nodeClass));
        }
        /// <summary>
        /// Same item/collection split for variable definitions: a dump command on
        /// VariableDefinition, and load plus dump-all commands on the Node's VariableDefinitions
        /// field. This runs last in ConfigureMetaCommands.
        /// </summary>
        private static void RegisterVarDef(GuiControlContext context)
        {
            IMetaClass varDefClass =
                context.App[typeof(ixneVio.Data.VariableDefinition)];
            varDefClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpVarDefCommand(varDefClass));
            IMetaClass nodeClass = context.App[typeof(ixneVio.Data.Node)];
            IMetaField varDefinitionsField =
                nodeClass.MetaFields["VariableDefinitions"];
            varDefinitionsField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadVarDefCommand(nodeClass));
            varDefinitionsField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpVarDefsCommand(nodeClass));
        }

        /// <summary>
        /// Both location commands go on the Location class itself. When the view mode allowed it,
        /// they follow the two delete commands added earlier in ConfigureMetaCommands.
        /// </summary>
        private static void RegisterLocation(GuiControlContext context)
        {

            IMetaClass locationClass = context.App[typeof(ixneVio.Data.Location)];
            locationClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.SetPartnerMainLocation(locationClass));
            locationClass.DefinedCommands.Add(new ixneVio.GuiControls.Commands.ChangeLocationPartner(locationClass));  
        }
        /// <summary>
        /// Load and dump-all commands go on the Node's Repositories field, and the single dump
        /// command goes on TypeRepository, whose class list later receives nothing else from this
        /// class.
        /// </summary>
        private static void RegisterRepository(GuiControlContext context)
        {
            IMetaClass nodeClass =
                context.App[typeof(ixneVio.Data.Node)];
            IMetaField repositoriesField =
                nodeClass.MetaFields["Repositories"];
            repositoriesField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadRepositoryCommand(nodeClass));
            repositoriesField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpAllRepositorysCommand(nodeClass));

                        IMetaClass repositoryClass =
                context.App[typeof(ixneVio.Data.TypeRepository)];
            repositoryClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpRepositoryCommand(repositoryClass)); 

        }
        /// <summary>
        /// Recognizers hang off TypeRepository, not Node. The load command therefore receives the
        /// repository class, while the dump command goes on FileTypeRecognizer.
        /// </summary>
        private static void RegisterRecognizer(GuiControlContext context)
        {
            IMetaClass repositoryClass =
                context.App[typeof(ixneVio.Data.TypeRepository)];
            IMetaField recognizersField =
                repositoryClass.
                MetaFields["Recognizers"];

            recognizersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadRecognizerCommand(repositoryClass));

            IMetaClass recognizerClass =
                context.App[typeof(ixneVio.Data.FileTypeRecognizer)];
            recognizerClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpRecognizerCommand(recognizerClass)); 
        }
        /// <summary>
        /// Same pattern as RegisterRecognizer for the Analyzers field and the EntityAnalyzer class.
        /// </summary>
        private static void RegisterAnalyzer(GuiControlContext context)
        {
            IMetaClass repositoryClass = context.App[typeof(ixneVio.Data.TypeRepository)];
            IMetaField analyzersField =
                repositoryClass.
                MetaFields["Analyzers"];

            analyzersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadAnalyzerCommand(repositoryClass));
            IMetaClass analyzerClass = context.App[typeof(ixneVio.Data.EntityAnalyzer)];
            analyzerClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpAnalyzerCommand(analyzerClass));
        }

        /// <summary>
        /// Same pattern as RegisterRecognizer for the Containerizers field and the
        /// EntityContainerizer class.
        /// </summary>
        private static void RegisterContainerizer(GuiControlContext context)
        {
            IMetaClass repositoryClass = context.App[typeof(ixneVio.Data.TypeRepository)];
            IMetaField containerizersField =
                repositoryClass.
                MetaFields["Containerizers"];

            containerizersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadContainerizerCommand(repositoryClass));
            IMetaClass containerizerClass = context.App[typeof(ixneVio.Data.EntityContainerizer)];
            containerizerClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpContainerizerCommand(containerizerClass));
        }
        /// <summary>
        /// Same pattern again for the EntityTypes field, with the dump command on EntityType.
        /// </summary>
        private static void RegisterEntityType(GuiControlContext context)
        {
            IMetaClass repositoryClass = context.App[typeof(ixneVio.Data.TypeRepository)];
            IMetaField entityTypesField =
                repositoryClass.
                MetaFields["EntityTypes"];

            entityTypesField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadEntityTypeCommand(repositoryClass));

            IMetaClass entityTypeClass = context.App[typeof(ixneVio.Data.EntityType)];
            entityTypeClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpEntityType(entityTypeClass)); 
 
        }
        /// <summary>
        /// The ObjectReader field gets a create command and then a load command, in that order. The
        /// dump command sits on the CoreObjectReader class.
        /// </summary>
        private static void RegisterReader(GuiControlContext context) 
        {
            IMetaClass repositoryClass =
                context.App[typeof(ixneVio.Data.TypeRepository)];
            IMetaField objectReaderField =
                repositoryClass.MetaFields["ObjectReader"];

                       

            objectReaderField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.CreateReaderCommands(repositoryClass)); 

            objectReaderField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadReaderCommand(repositoryClass));

            IMetaClass readerClass =
                context.App[typeof(ixneVio.Data.CoreObjectReader)];
            readerClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpReaderCommand(readerClass)); 
        }

        /// <summary>
        /// Mirrors RegisterReader for the ObjectWriter field and the CoreObjectWriter class.
        /// </summary>
        private static void RegisterWriter(GuiControlContext context)
        {
            IMetaClass repositoryClass =
                context.App[typeof(ixneVio.Data.TypeRepository)];
            IMetaField objectWriterField =
                repositoryClass.MetaFields["ObjectWriter"];

            objectWriterField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.CreateWriterCommands(repositoryClass));
            objectWriterField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadWriterCommand(repositoryClass));
            IMetaClass writerClass =
                context.App[typeof(ixneVio.Data.CoreObjectWriter)];
            writerClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpWriterCommand(writerClass)); 
        }
        
        /// <summary>
        /// Mappings use import/export commands rather than load/dump. Import goes on the Node's
        /// Mappings field and export goes on each MapDef.
        /// </summary>
        private static void RegisterMap(GuiControlContext context)
        {
            IMetaClass nodeClass =
                context.App[typeof(ixneVio.Data.Node)];
            IMetaField mapsField =
                nodeClass.MetaFields["Mappings"];

            mapsField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.ImportMapCommand(nodeClass)); 
 
            IMetaClass mapClass =
                context.App[typeof(ixneVio.Data.MapDef)];
            mapClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.ExportMapCommand(mapClass)); 
        }
        /// <summary>
        /// Follows RegisterMap's pattern for jobs. The locals named mapsField and mapClass here
        /// hold the Jobs field and the JobDef class.
        /// </summary>
        private static void RegisterJob(GuiControlContext context)
        {
            IMetaClass nodeClass =
                context.App[typeof(ixneVio.Data.Node)];
            IMetaField mapsField =
                nodeClass.MetaFields["Jobs"];

            mapsField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.ImportJobCommand(nodeClass));

            IMetaClass mapClass =
                context.App[typeof(ixneVio.Data.JobDef)];
            mapClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.ExportJobCommand(mapClass)); 
        }

        /// <summary>
        /// Item dump goes on CoreChannel. The Channels field receives load, create and dump-all
        /// commands in that order.
        /// </summary>
        private static void RegisterChannel(GuiControlContext context)
        {
            IMetaClass nodeClass =
                context.App[typeof(ixneVio.Data.Node)];
            IMetaClass channelClass =
                context.App[typeof(ixneVio.Data.CoreChannel)];
            IMetaField channelsField =
                nodeClass.MetaFields["Channels"];

            channelClass.DefinedCommands.
                    Add(new ixneVio.GuiControls.Commands.DumpChannelCommand(channelClass));
            channelsField.DefinedCommands.
                    Add(new ixneVio.GuiControls.Commands.LoadChannelCommand(nodeClass));
            channelsField.DefinedCommands.
                    Add(new ixneVio.GuiControls.Commands.CreateChannelCommands(nodeClass));
            channelsField.DefinedCommands.
                    Add(new ixneVio.GuiControls.Commands.DumpChannelsCommand(nodeClass));
           

        }
        /// <summary>
        /// Adds the non-delete event listener commands. If delete commands were registered, the
        /// EventListeners field already holds DeleteAllEventListenersCommand ahead of these, and
        /// the CoreEventListener class holds the per-item delete ahead of the dump.
        /// </summary>
        private static void RegisterEventlistener(GuiControlContext context)
        {
            IMetaClass nodeClass =
                context.App[typeof(ixneVio.Data.Node)];
            IMetaClass eventListenerClass =
                context.App[typeof(ixneVio.Data.CoreEventListener)];
            IMetaField eventListenersField =
                nodeClass.MetaFields["EventListeners"];

            eventListenerClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpEventListenerCommand(eventListenerClass));
            eventListenersField.DefinedCommands.
                    Add(new ixneVio.GuiControls.Commands.CreateEventlistenerCommands(nodeClass));
            eventListenersField.DefinedCommands.
                    Add(new ixneVio.GuiControls.Commands.LoadEventListenerCommand(nodeClass));
            eventListenersField.DefinedCommands.
                    Add(new ixneVio.GuiControls.Commands.DumpEventListenersCommand(nodeClass));
           

        }
        /// <summary>
        /// The dump command goes on LookupTableValueProvider, and load plus dump-all go on the
        /// Node's ValueProviders field. RegisterLoadLookupValues later adds to the same provider
        /// class list.
        /// </summary>
        private static void RegisterValueProvider(GuiControlContext context)
        {
            IMetaClass nodeClass =
                context.App[typeof(ixneVio.Data.Node)];
            IMetaClass valueProviderClass =
                context.App[typeof(ixneVio.Data.LookupTableValueProvider)];
            IMetaField valueProvidersField =
                nodeClass.MetaFields["ValueProviders"];

            valueProviderClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpValueProviderCommand(valueProviderClass));
            valueProvidersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadValueProviderCommand(nodeClass));
            valueProvidersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpValueProvidersCommand(nodeClass));


        }
        /// <summary>
        /// LookupTableType gets two class-level commands, a dump and a LoadLookupTableCommand built
        /// with the type class. The Node's LookupTableTypes field gets load and dump-all.
        /// </summary>
        private static void RegisterLookupTableType(GuiControlContext context)
        {
            IMetaClass nodeClass =
                context.App[typeof(ixneVio.Data.Node)];

            IMetaClass lookupTypeClass =
                context.App[typeof(ixneVio.Data.LookupTableType)];

            IMetaField lookUpTableTypes =
                nodeClass.MetaFields["LookupTableTypes"];

            lookupTypeClass.DefinedCommands.Add(new ixneVio.GuiControls.Commands.DumpLookupTableTypeCommand(lookupTypeClass));
            lookupTypeClass.DefinedCommands.Add(new ixneVio.GuiControls.Commands.LoadLookupTableCommand(lookupTypeClass)); 
            lookUpTableTypes.DefinedCommands.Add(new ixneVio.GuiControls.Commands.LoadLookupTableTypeCommand(nodeClass));
            lookUpTableTypes.DefinedCommands.Add(new ixneVio.GuiControls.Commands.DumpLookupTableTypesCommand(nodeClass));

        }


        /// <summary>
        /// Only the dump command is added here. RegisterLookupTableValues later appends two more
        /// commands to the same LookupTable list.
        /// </summary>
        private static void RegisterLookupTable(GuiControlContext context)
        {
            IMetaClass lookupTableClass =
                context.App[typeof(ixneVio.Data.LookupTable)];
            lookupTableClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpLookupTableCommand(lookupTableClass)); 
        }

        
        #region partner and lookup value commands

        /// <summary>
        /// Partner commands are spread over three methods. Each adds a LoadPartnerCommand to its
        /// own Node field and a new DumpPartnerCommand to the shared Partner class, so after all
        /// three run that class list has received three DumpPartnerCommand additions.
        /// </summary>
        private static void RegisterSystemPartner(GuiControlContext context)
        {
            IMetaClass nodeClass = context.App[typeof(ixneVio.Data.Node)];
            IMetaClass partnerClass = context.App[typeof(ixneVio.Data.Partner)];
            IMetaField systemPartnersField =
                nodeClass.MetaFields["SystemPartners"];

            partnerClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpPartnerCommand(partnerClass));

            systemPartnersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadPartnerCommand(nodeClass));
            systemPartnersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpSystemPartnerCommand(nodeClass));
        }
        /// <summary>
        /// TradingPartners gets the shared load command and its own dump command here.
        /// RegisterLoadIniFiles adds a third command to this same field later.
        /// </summary>
        private static void RegisterTradingPartner(GuiControlContext context) 
        {
            IMetaClass nodeClass =
               context.App[typeof(ixneVio.Data.Node)];

            IMetaField tradingPartnersField =
                nodeClass.MetaFields["TradingPartners"];
            tradingPartnersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadPartnerCommand(nodeClass));
            tradingPartnersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpTradingPartnerCommand(nodeClass)); 
            
            IMetaClass partnerClass =
                                context.App[typeof(ixneVio.Data.Partner)];
            partnerClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpPartnerCommand(partnerClass)); 
        }

        /// <summary>
        /// Same shape as RegisterTradingPartner for the TemplatePartners field.
        /// </summary>
        private static void RegisterTemplatePartner(GuiControlContext context)
        {
            IMetaClass nodeClass =
              context.App[typeof(ixneVio.Data.Node)];

            IMetaField templatePartnersField =
                nodeClass.MetaFields["TemplatePartners"];
            templatePartnersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.LoadPartnerCommand(nodeClass));
            templatePartnersField.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpTemplatePartnerCommand(nodeClass));

            IMetaClass partnerClass =
                                context.App[typeof(ixneVio.Data.Partner)];
            partnerClass.DefinedCommands.
                Add(new ixneVio.GuiControls.Commands.DumpPartnerCommand(partnerClass)); 
        }

        /// <summary>
        /// Attaches LoadLookupValues to LookupTableValueProvider, the same class list that received
        /// its dump command in RegisterValueProvider.
        /// </summary>
        private static void RegisterLoadLookupValues(GuiControlContext context) 
        {
            IMetaClass valueProviderClass =
                context.App[typeof(ixneVio.Data.LookupTableValueProvider)];

            valueProviderClass.DefinedCommands.Add(new ixneVio.GuiControls.Commands.LoadLookupValues(valueProviderClass));
        }
        /// <summary>
        /// Appends two value-loading commands to the LookupTable class list after the dump command
        /// added in RegisterLookupTable. One is the backend load and the other the table-values
        /// load, in that order.
        /// </summary>
        private static void RegisterLookupTableValues(GuiControlContext context)
        {
            IMetaClass lookupTableClass =
                context.App[typeof(ixneVio.Data.LookupTable)];

            lookupTableClass.DefinedCommands.Add(new ixneVio.GuiControls.Commands.LoadBackendLookupValuesCommand(lookupTableClass));
            lookupTableClass.DefinedCommands.Add(new ixneVio.GuiControls.Commands.LoadLookupTableValues(lookupTableClass)); 
        }

        #endregion partner and lookup value commands

        /// <summary>
        /// Adds the INI file load command to the TradingPartners field, which already holds the
        /// load and dump commands from RegisterTradingPartner, so it comes last in that list. The
        /// local is named for that field.
        /// </summary>
        private static void RegisterLoadIniFiles(GuiControlContext context)
        {
            IMetaClass nodeClass = context.App[typeof(ixneVio.Data.Node)];
            IMetaField tradingPartnersField =
                nodeClass.MetaFields["TradingPartners"];
            tradingPartnersField.DefinedCommands.Add(new ixneVio.GuiControls.Commands.LoadIniFileCommand(nodeClass));
        }
    }
}
