/*
 * Data-only record pairing a work team's integer identifier with its name.
 */
namespace ProjectImportManager.Entity
{
    public class WorkTeam
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
