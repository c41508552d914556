using System.ComponentModel;
using System.Linq;
using System.Reflection;

using MindFusion.Diagramming;

namespace InfoGraphX
{
    /// <summary>
    /// Offers the ids of the predefined shapes as the grid's drop-down list, so Shape.FromId only
    /// gets ids it knows.
    /// </summary>
    class StringListConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            FieldInfo[] shapes = typeof(Shapes).GetFields(BindingFlags.Public | BindingFlags.Static);
            return new StandardValuesCollection(shapes.Select(shape => ((Shape)shape.GetValue(null)).Id).ToArray());
        }
    }
}
