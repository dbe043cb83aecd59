/*
 * Connects to a task server over .NET Remoting TCP and exposes an ITaskManager proxy for it.
 * Connect registers or reuses the process-wide TCP channel and creates the proxy. Close
 * unregisters the channel only when Connect registered it, then drops both references. TaskManager
 * is null before Connect and after Close.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace Torrira.Task.BaseLib
{
    public class TaskClient
    {
        private TcpChannel clientChannel;
        private ITaskManager taskManager;
        private bool channelAlreadyExisted;

        public TaskClient()
        {
        }

        public void Connect(string _taskServerName, int _serverPort)
        {
            try
            {
                string taskManagerURL = @"tcp://" + _taskServerName + ":" + _serverPort.ToString() + "/TaskManager";

                channelAlreadyExisted = false;

                clientChannel = new TcpChannel();
                // A new TcpChannel carries the default name tcp, so this lookup finds a channel
                // already registered under that name. Reusing it avoids registering a second
                // channel with the same name, and the flag keeps Close from removing a channel it
                // does not own.
                TcpChannel tempChannel = (TcpChannel)ChannelServices.GetChannel(clientChannel.ChannelName);
                if (tempChannel != null)
                {
                    channelAlreadyExisted = true;
                    clientChannel = tempChannel;
                }
                else
                    ChannelServices.RegisterChannel(clientChannel,false);

                taskManager = (ITaskManager)Activator.GetObject(typeof(ITaskManager), taskManagerURL);
            }
            catch (Exception ex)
            {
                throw new Exception("Cannot connect to server :" + _taskServerName + ":" + _serverPort.ToString() + " :: " + ex.Message, ex);
            }
        }

        public void Close()
        {
            try
            {
                if (!channelAlreadyExisted)
                    if (clientChannel != null)
                        if (ChannelServices.GetChannel(clientChannel.ChannelName) != null)
                            ChannelServices.UnregisterChannel(clientChannel);
                clientChannel = null;
                taskManager = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public ITaskManager TaskManager
        {
            get
            {
                return taskManager;
            }
        }
    }
}
