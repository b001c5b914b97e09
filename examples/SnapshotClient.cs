using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using AccuLineApi.Remoting;

namespace AccuLineExamples
{
    /// <summary>
    /// What another program does to have a running AccuLine take a snapshot into a folder
    /// (snapshot.jpg, and with info also snap_info.json): SnapshotClient.exe folder [first]
    /// </summary>
    class SnapshotClient
    {
        static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Environment.CurrentDirectory;
            bool first = args.Length > 1 && bool.Parse(args[1]);

            IpcClientChannel channel = new IpcClientChannel();
            // ensureSecurity false: Mono refuses true for its IPC channels; on Windows the server's channel
            // already admits only callers running as the same user.
            ChannelServices.RegisterChannel(channel, false);
            RemoteTakeSnapshot remote = (RemoteTakeSnapshot)Activator.GetObject(typeof(RemoteTakeSnapshot), "ipc://AccuLineProcess/TakeSnapshot");

            // AccuLineReady gives AccuLine's state (0 idle); the snapshots give 0, or a negative error code.
            Console.WriteLine("AccuLineReady: " + WaitReady(remote));
            Console.WriteLine("TakeSnapshot: " + remote.TakeSnapshot(folder, first));
            Console.WriteLine("AccuLineReady: " + WaitReady(remote));
            Console.WriteLine("TakeSnapshotWithInfo: " + remote.TakeSnapshotWithInfo(folder, first, false));
        }

        /// <summary>
        /// AccuLine takes a snapshot only while idle, and tells so a moment after its last one: ask for up to 10 seconds.
        /// </summary>
        static int WaitReady(RemoteTakeSnapshot remote)
        {
            int state = remote.AccuLineReady();
            for (int i = 0; i < 50 && state != 0; i++)
            {
                System.Threading.Thread.Sleep(200);
                state = remote.AccuLineReady();
            }
            return state;
        }
    }
}
