/*
 * Holds three private string-keyed maps of string dictionaries, named for logical node, DO and DA
 * types; the constructor runs init, whose body is empty, so all three stay empty.
 */
using System.Collections.Generic;

namespace SCLToPWSConvert
{
    class IEC61850DetailsEdition
    {
        private Dictionary<string, Dictionary<string, string>> lnodeTypes = new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<string, Dictionary<string, string>> doTypes = new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<string, Dictionary<string, string>> daTypes = new Dictionary<string, Dictionary<string, string>>();

        public IEC61850DetailsEdition()
        {
            init();
        }

        public void init()
        {
        }
    }
}
