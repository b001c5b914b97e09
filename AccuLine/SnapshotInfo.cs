using System.Runtime.Serialization;

namespace AccuLine
{
    /// <summary>
    /// What a snapshot taken for another program shows, written beside it as snap_info.json.
    /// </summary>
    [DataContract]
    public class SnapshotInfo
    {
        [DataMember]
        public string model;

        [DataMember]
        public string platen_size;
    }
}
