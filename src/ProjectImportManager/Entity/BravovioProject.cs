/*
 * Plain data holder pairing an integer identifier with a name.
 */
namespace ProjectImportManager.Entity
{
    public class BravovioProject
    {
        public int nId { get; set; }
        public string tName { get; set; }
    }
}
