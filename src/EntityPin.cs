/*
 * Holds an entity pin as three public strings: name, direction and type, with no connection field,
 * unlike ComponentPin.
 */
namespace Grafcet_design_v4
{
    public class EntityPin
    {
        public string name;
        public string direction;
        public string type;

        public EntityPin(string name, string direction, string type)
        {
            this.name = name;
            this.direction = direction;
            this.type = type;
        }
    }
}
