// Stand-in for the relay matrix device (Prüfsystem.Geräteklassen.gbl_steuer_matrix) and its
// adapter pin list (matrix_pin). Not the device driver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prüfsystem.Geräteklassen
{
    public class matrix_pin
    {
        /// <summary>The X pin names of the adapter.</summary>
        public List<string> pin_bezeichnungen = new List<string>
        {
            "GND", "US1", "US2", "DO0", "DO1", "DO2", "DO3", "DI0", "DI1", "AI0"
        };
    }

    public class gbl_steuer_matrix
    {
        /// <summary>Closed crosspoints as (y, x).</summary>
        public readonly HashSet<Tuple<int, int>> verbindungen = new HashSet<Tuple<int, int>>();
        private readonly matrix_pin pins = new matrix_pin();
        public int y_anzahl = 8;

        public int get_x_pin(string name) => pins.pin_bezeichnungen.IndexOf(name);

        public void set_port(int y, int x1, int x2, bool verbinden)
        {
            foreach (int x in new[] { x1, x2 })
            {
                if (verbinden) verbindungen.Add(Tuple.Create(y, x));
                else verbindungen.Remove(Tuple.Create(y, x));
            }
        }

        /// <summary>Lowest Y rail without a connection.</summary>
        public int free_y
        {
            get
            {
                int y = 0;
                while (y < y_anzahl && verbindungen.Any(v => v.Item1 == y)) y++;
                return y;
            }
        }

        public void reset_matrix() { verbindungen.Clear(); }
    }
}
