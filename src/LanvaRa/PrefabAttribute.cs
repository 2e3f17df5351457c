/*
 * A class-only attribute that carries an optional prefab name; the parameterless form leaves Name
 * null.
 */
using System;

namespace LanvaRa
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PrefabAttribute : Attribute
    {
        public readonly string Name;

        public PrefabAttribute(string name)
        {
            Name = name;
        }

        public PrefabAttribute()
        {
            Name = null;
        }
    }
}
