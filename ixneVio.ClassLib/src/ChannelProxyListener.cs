/*
 * Claims channel proxy events from a shared event manager for one node. StartListen copies the
 * node id, channel type and optional listen URI from the configuration. HasEvent keeps the
 * manager's active event only when it is a channel proxy event routed to that node. GetEvent then
 * marks it handled and returns it, so the calls must come in the order StartListen, HasEvent,
 * GetEvent.
 */
namespace ixneVio.ClassLib
{
    using System;
    using ixneVio.Api;
    using handy = ixneVio.BaseLib;

    public class ChannelProxyListener : IActiveEventListener
    {
        // object variables
        private ixneVio.Data.ChannelProxyEventListener _listenerConfig;

        private IEventManager _eventManager;

        private Type _channelConfigType;

        private Guid _nodeOid;

        private string _uri;

        private bool _useUri;

        private ixneVio.ClassLib.Channels.IChannelProxyEvent _event;

        public ChannelProxyListener(IEventManager eventManager, ixneVio.Data.ChannelProxyEventListener listenerConfig)
        {
            _listenerConfig = listenerConfig;
            _eventManager = eventManager;
        }

        #region IActiveEventListener member


        public void StartListen()
        {
            // Must run before HasEvent: until then _nodeOid is Guid.Empty and the routing check
            // compares against that.
            _nodeOid = _listenerConfig.CoreEventListener.Node.Oid;
            _channelConfigType = _listenerConfig.ChannelType;
            _useUri = _listenerConfig.UseListenUri;

            if (_useUri)
            {
                _uri = _listenerConfig.ListenUri;
            }
        }

        public void EndListen()
        {
        }


        public bool HasEvent()
        {
            if (_eventManager.ActiveEvent == null)
                return false;

            // An active event of any other kind casts to null, and HasEvent declines it.
            _event = _eventManager.ActiveEvent as ixneVio.ClassLib.Channels.IChannelProxyEvent;

            if (_event == null)
                return false;

            if (_event.RouteToNodeOid != _nodeOid) // we are not responsible for the event at all
                return false;

            return true;
        }


        public bool ValidateEvent()
        {
            return true;
        }

        /// <summary>
        /// _event is set only in HasEvent, so calling GetEvent before any channel proxy event has
        /// been cached throws.
        /// </summary>
        public IListenerEvent GetEvent()
        {
            if (_event == null)
                throw new Exception("ChannelProxyListener.GetEvent without active event called");

            _eventManager.ActiveEventIsHandled(); // now we have taken the event
            return _event;
        }

        public ixneVio.Data.IEventListener ListenerConfig
        {
            get { return _listenerConfig; }
        }

        #endregion
    }
}
