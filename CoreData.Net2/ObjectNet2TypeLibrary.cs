/*
 * Resolves a short type name to a type in the CoreData.Net2 namespace, giving null when none
 * matches.
 */
using System;

namespace CoreData.Net2 {
    public class ObjectNet2TypeLibrary : TypeLibrary {
        public override Type GetTypeFromLibrary (string type) {
            return Type.GetType ("CoreData.Net2." + type);
        }
    }
}
