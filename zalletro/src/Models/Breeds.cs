/*
 * Holds a single breed name, with no attributes or behavior.
 */
namespace zalletro.Models
{
   public class Breeds
    {
        public string BreedName { get; set; }
    }
}
