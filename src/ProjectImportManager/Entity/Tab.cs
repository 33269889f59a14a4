/*
 * Data-only record for a tab: an identifier, its name, sub-form, bound table and two data-source
 * strings.
 */
namespace ProjectImportManager.Entity
{
    public class Tab
    {
        public int Id { get; set; }
        public string TabName { get; set; }
        public string SubFormName { get; set; }
        public string BoundTable { get; set; }
        public string DataSource { get; set; }
        public string DataSourceDefault { get; set; }
    }
}
