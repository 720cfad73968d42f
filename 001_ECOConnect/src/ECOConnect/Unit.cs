/*
 * Plain data holder for a unit's number, name, products and self values.
 */
namespace ECOConnect
{
    public class Unit
    {
        public string UnitNumber { get; set; }
        public string Name { get; set; }
        public string Products { get; set; }
        public string Self { get; set; }
    }
}
