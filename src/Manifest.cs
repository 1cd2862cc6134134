/*
 * Holds a name and the list of names it depends on.
 */
using System.Collections.Generic;

public sealed class Manifest {
        public string Name;
        public List<string> Dependencies = new List<string>();
}
