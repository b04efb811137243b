
/*
 * Plain settable id, key and value record implementing the three-string record interface.
 */
namespace PelviMex.DataStore
{
    public class AddOnDataRecordModel : IThreeStringDataRecord
    {
        public string Id { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
