/*
 * Holds a component's pin list, a sub_grafcet string and two integer counters, all public fields
 * that callers read and fill directly.
 */
using System.Collections.Generic;

namespace Grafcet_design_v4
{
    public class Component
    {
        public List<ComponentPin> component_pin_list;
        public string sub_grafcet;
        public int active_number;
        public int finish_number;

        /// <summary>
        /// Starts with an empty list and empty string; active_number and finish_number stay at
        /// their default of zero.
        /// </summary>
        public Component()
        {
            component_pin_list = new List<ComponentPin>();
            sub_grafcet = "";
        }

        /// <summary>
        /// The action argument is stored in sub_grafcet; the pin list still starts empty.
        /// </summary>
        public Component(string action, int act_num, int finish_num)
        {
            component_pin_list = new List<ComponentPin>();
            sub_grafcet = action;
            active_number = act_num;
            finish_number = finish_num;
        }
    }
}
