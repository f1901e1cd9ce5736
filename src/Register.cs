/*
 * Holds the name and VHDL type of one internal signal of an entity.
 */
namespace Grafcet_design_v4
{
    public class Register
    {
        public string name;
        public string type;

        public Register(string name, string type)
        {
            this.name = name;
            this.type = type;
        }
    }
}
