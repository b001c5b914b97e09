using System;

namespace AccuLineApi.Remoting
{
    /// <summary>
    /// The object AccuLine serves at ipc://AccuLineProcess/TakeSnapshot. Another program calls its
    /// methods; each raises the event that AccuLine handles and returns the handler's code.
    /// </summary>
    public class RemoteTakeSnapshot : MarshalByRefObject
    {
        public delegate int TakeSnapshotHandler(string filePath, bool first);
        public delegate int TakeSnapshotWithInfoHandler(string filePath, bool first, bool onlySnap);
        public delegate int AccuLineReadyHandler();

        public event TakeSnapshotHandler OnTakeSnapshot;
        public event TakeSnapshotWithInfoHandler OnTakeSnapshotWithInfo;
        public event AccuLineReadyHandler OnAccuLineReady;

        public int TakeSnapshot(string filePath, bool first)
        {
            return OnTakeSnapshot(filePath, first);
        }

        public int TakeSnapshotWithInfo(string filePath, bool first, bool onlySnap)
        {
            return OnTakeSnapshotWithInfo(filePath, first, onlySnap);
        }

        public int AccuLineReady()
        {
            return OnAccuLineReady();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
