/*
 * An attribute for methods that stores the enum type passed to its constructor, so tools can read
 * it later.
 */
namespace UnityEngine.UI.Extensions
{
    using UnityEngine;
    using System;

    [AttributeUsage(AttributeTargets.Method)]
    public class EnumActionAttribute : PropertyAttribute
    {
        public Type enumType;

        public EnumActionAttribute(Type enumType)
        {
            this.enumType = enumType;
        }
    }
}
