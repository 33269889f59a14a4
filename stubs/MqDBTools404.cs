// Stand-in for the Census library MqDBTools404's field class.
namespace MqDBTools404
{
    public class CMqField
    {
        public int FieldID { get; set; }
        public string FieldName { get; set; }
        public string FieldCaption { get; set; }
        public cenDataStoreType ValueTableDSType { get; set; }
        public string FieldValueTable { get; set; }
    }
}
