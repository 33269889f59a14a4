/*
 * Data-only user record holding an integer identifier and three name strings.
 */
namespace ProjectImportManager.Entity
{
    public class User
    {
        public int ID { get; set; }
        public string UserName { get; set; }
        public string Name { get; set; }
        public string EmailName { get; set; }
    }
}
