/*
 * Opens a .NET Remoting TCP server channel when a RemotingGate is constructed, using the port and
 * bind address from the given ServerConfigure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Core.Mes.ServerFrameWork;

namespace Core.Mes.ServerManager
{
    public class RemotingGate
    {
        private ServerConfigure _servConf = null;

        public RemotingGate(ServerConfigure servConf)
        {
            _servConf = servConf;
            // _servConf must be set first because StartServer reads it; a second call would try to
            // register another channel under the same default name.
            StartServer();
        }

        public void StartServer()
        {
            //Tcp채널
            IDictionary props = new Hashtable();
            props["port"] = _servConf.ServerPort;
            props["bindTo"] = _servConf.BindTo;

            // With Off, remote callers receive full exception details.
            RemotingConfiguration.CustomErrorsMode = System.Runtime.Remoting.CustomErrorsModes.Off;

            // The nulls keep the default sink providers; false registers the channel without
            // requiring channel security.
            ChannelServices.RegisterChannel(new TcpChannel(props, null, null), false);
        }
    }
}
