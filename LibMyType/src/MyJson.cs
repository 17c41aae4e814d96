/*
 * Declares an internal class that has only an empty public constructor.
 */
using Newtonsoft.Json;

namespace LibMyType
{
    class MyJson
    {
        public MyJson()
        {

        }
    }
}
