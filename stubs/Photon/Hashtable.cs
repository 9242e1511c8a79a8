// Stand-in for the Photon networking library (PUN): ExitGames.Client.Photon.Hashtable, the table
// that carries player custom properties.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Keys and values of any type. Reading a key that is not there gives null, not an exception.
    /// </summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get
            {
                object value;
                TryGetValue(key, out value);
                return value;
            }
            set { base[key] = value; }
        }
    }
}
