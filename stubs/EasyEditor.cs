// Stand-in for Easy Editor: inspector layout attributes, with no effect outside the editor.
using System;

namespace EasyEditor
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InspectorAttribute : Attribute
    {
        public string group;
        public string rendererType;
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class VisibilityAttribute : Attribute
    {
        public string id;
        public object value;

        public VisibilityAttribute(string id, object value)
        {
            this.id = id;
            this.value = value;
        }
    }
}
