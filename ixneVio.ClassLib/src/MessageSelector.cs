/*
 * Filters the job's messages with an XPath expression and passes the matches on through workflow
 * events. Run wraps the job's input and output lists in a SelectionBase root and navigates it as a
 * map document. It evaluates Expression in a read transaction and keeps every resulting node whose
 * instance is a Message. RaiseMessageSelection then hands the whole list to OnMessageSelection
 * once, and each message to OnMessage.
 */
using System;
using System.Collections;
using System.Xml.XPath;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.ClassLib.Maps;
using ixneVio.Data;
using Quavito.Eva.Core;

namespace ixneVio.ClassLib
{
    [Serializable]
    public class MessageSelector : JobStep
    {
        [NonSerialized] private LogContext _lc;

        [System.ComponentModel.Browsable(false)]
        private LogContext _logContext
        {
            get
            {
                if (_lc == null)
                    _lc = Job.Environment.CreateLogContext("MessageSelector", string.Empty);
                return _lc;
            }
        }

        private string _expression;

        [System.ComponentModel.Description(
            "Enter XPath query in the form 'Message[<where clause>]'. Example: /SelectionBase/InputMessages[Documents[1]/@DocType = 'PRICAT']")]
        public string Expression
        {
            get { return _expression; }
            set { _expression = value; }
        }

        public override ActionState Run()
        {
            ActionState result = ActionState.Ok;

            _logContext.Enter("MessageSelector");

            var messages = new ArrayList();

            using (ITransaction transaction = App.ReadTransaction())
            {
                var selBase = new SelectionBase(Job);
                var mapRoot = new MapObjectDocument(selBase);

                var nav = new MapDocNavigator(mapRoot);

                var context = new MappingContext();
                context.App = App;
                object obj = null;

                _logContext.Info("Evaluating Expression: '{0}'", Expression);
                
                XPathExpression xPathExpr = nav.Compile(Expression);
                // The MappingContext gives the expression access to App during evaluation.
                xPathExpr.SetContext(context);
                obj = nav.Evaluate(xPathExpr);
                // A scalar result, such as a number or boolean, selects nothing.
                if (!(obj is XPathNodeIterator))
                    _logContext.Info("Result is not a NodeSetList");
                else
                {
                    _logContext.Info("Result has {0} nodes ", (obj as XPathNodeIterator).Count);

                    XPathNodeIterator nl = (XPathNodeIterator) obj;
                    while (nl.MoveNext())
                    {
                        // Nodes not backed by a map element are skipped without logging.
                        if (nl.Current is MapDocNavigator && (nl.Current as MapDocNavigator).CurrentElement != null)
                        {
                            object instObj = (nl.Current as MapDocNavigator).CurrentElement.Instance;
                            // Other instance types are logged as errors, but the result stays Ok.
                            if (instObj is Message)
                                messages.Add(instObj);
                            else
                                _logContext.Error("Unable handle Instance type {0}", instObj.GetType().FullName);
                        }
                    }
                    _logContext.Trace("{0} Messages selected", messages.Count);
                }
            }
            // The events are raised after the read transaction has been disposed.
            if (messages.Count > 0)
                RaiseMessageSelection(messages);
            return result;
        }

        /// <summary>
        /// Passes another selector's result straight on, so selectors can be chained without
        /// evaluating an expression here.
        /// </summary>
        [WorkflowMethod(typeof (MessagesSelected))]
        public void MessageSelection(object prevSelector, MessageSelectionArgs args)
        {
            RaiseMessageSelection(args.Messages);
        }


        [WorkflowEvent(WorkflowDockingDef.Multiple)]
        public event MessagesSelected OnMessageSelection;

        [WorkflowEvent(WorkflowDockingDef.Multiple)]
        public event MessageSelected OnMessage;

        private void RaiseMessageSelection(ArrayList msgs)
        {
            // Returning early on an empty list means handlers never receive an empty selection.
            if (msgs.Count == 0)
                return;
            if (OnMessageSelection != null)
            {
                var args = new MessageSelectionArgs(msgs);
                OnMessageSelection(this, args);
            }
            if (OnMessage != null)
            {
                // One args object is reused for every message, so a handler that keeps it will
                // later see only the last message.
                var args = new MessageSelectedArgs(null);
                foreach (Message m in msgs)
                {
                    args.Message = m;
                    OnMessage(this, args);
                }
            }
        }


        /// <summary>
        /// This is the root the XPath runs against. It exposes the job's lists as child lists named
        /// InputMessages and OutputMessages.
        /// </summary>
        private class SelectionBase : IMapObjectRoot, IMapObjectItem
        {
            [MapListType(typeof (Message))] public ArrayList InputMessages;

            [MapListType(typeof (Message))] public ArrayList OutputMessages;

            public SelectionBase(Job j)
            {
                // These hold references to the job's own lists, not copies.
                InputMessages = j.InputMessages;
                OutputMessages = j.OutputMessages;
            }
        }
    }

    public class MessageSelectionArgs : EventArgs
    {
        public ArrayList Messages;

        public MessageSelectionArgs(ArrayList messages)
        {
            Messages = messages;
        }
    }

    public class MessageSelectedArgs : EventArgs
    {
        public Message Message;

        public MessageSelectedArgs(Message msg)
        {
            Message = msg;
        }
    }
}
