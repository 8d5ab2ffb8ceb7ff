/*
 * A named, copyable list of Positions that can be reversed in place.
 */
using System.Collections.Generic;
using Library11x11;

namespace Mobile11x11
{
    public class AutoScheme
    {
        public string Name;
        public List<Positions> Positions;

        public AutoScheme()
        {
            Name      = string.Empty;
            Positions = new List<Positions>();
        }

        public AutoScheme(AutoScheme obj)
        {
            Name      = obj.Name;
            Positions = new List<Positions>(obj.Positions);
        }

        /// <summary>
        /// Mutates this object; to keep the source intact, reverse a copy made by the copy
        /// constructor, which owns a separate list.
        /// </summary>
        public void Reverse()
        {
            Name += " reversed";
            Positions.Reverse();
        }
    }
}
