/*
 * Groups six public string fields into a copyable value type, all null by default.
 */
using System;
namespace DaldeZo
{
    public struct Star
    {
        public String Actor;
        public String Sex;
        public String Area;
        public String Hothit;
        public String BiHua;
        public String Qindex;
    }
}
