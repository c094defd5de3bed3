// Stand-in for the program's new-version, news and message services (the vendor's update server, not reachable): they find no new version, no news and no messages.
namespace JaldaDor
{
    using System;

    public delegate void AfterReceiveMessagesEventHandler(object sender, AfterReceiveMessagesEventArgs e);

    public class AfterReceiveMessagesEventArgs : EventArgs
    {
        public AfterReceiveMessagesEventArgs(int Count)
        {
            this.Count = Count;
        }

        /// <summary>
        /// The messages waiting for the user.
        /// </summary>
        public int Count { get; private set; }
    }

    public class NewVersionDetection
    {
        public void Detection(OA_InterfaceOptions.ORIS_Interface pORIS_Interface, OA_BusinessObject.DataBase ActiveDatabase)
        {
        }
    }

    public class VersionNews
    {
        public void Show(OA_InterfaceOptions.ORIS_Interface pORIS_Interface, OA_BusinessObject.DataBase ActiveDatabase)
        {
        }
    }

    public class MessagesDetection
    {
        public event AfterReceiveMessagesEventHandler AfterReceiveMessages;

        public void Detection(OA_InterfaceOptions.ORIS_Interface pORIS_Interface, OA_BusinessObject.DataBase ActiveDatabase, bool ShowMessages)
        {
            if (AfterReceiveMessages != null)
            {
                AfterReceiveMessages(this, new AfterReceiveMessagesEventArgs(0));
            }
        }
    }
}
