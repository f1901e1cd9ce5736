/*
 * Holds one component pin as four public strings, with the constructor's connection argument
 * stored in connection_pin.
 */
namespace Grafcet_design_v4
{
    public class ComponentPin
    {
        public string name;
        public string direction;
        public string type;
        public string connection_pin;

        /// <summary>
        /// Stores each argument as given, including null.
        /// </summary>
        public ComponentPin(string name, string direction, string type, string connection)
        {
            this.name = name;
            this.direction = direction;
            this.type = type;
            this.connection_pin = connection;
        }
    }
}
