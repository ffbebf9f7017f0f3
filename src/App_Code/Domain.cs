/*
 * Holds the add and delete permission flags read by the rights lookup.
 */
namespace Cylaza.Sysatro.CAS.Domain
{
    public class UserRightsDto
    {
        public bool Add { get; set; }
        public bool Delete { get; set; }
    }
}
