/*
 * Inspector attribute carrying an optional enum name; the parameterless constructor leaves it
 * null.
 */
namespace UnityEngine
{
    public class EnumMask : PropertyAttribute
    {
        public string enumName;

        public EnumMask(string enumName)
        {
            this.enumName = enumName;
        }

        public EnumMask()
        {
            
        }
    }
}
