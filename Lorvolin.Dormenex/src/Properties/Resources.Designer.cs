using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Lorvolin.Dormenex.Properties
{
[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[DebuggerNonUserCode]
internal class Resources
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;
    
    internal Resources()
    {
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        get
        {
            if ((Lorvolin.Dormenex.Properties.Resources.resourceMan == null))
            {
                ResourceManager temp = new ResourceManager("Lorvolin.Dormenex.Properties.Resources", typeof(Resources).Assembly);
                Lorvolin.Dormenex.Properties.Resources.resourceMan = temp;
            }
            return Lorvolin.Dormenex.Properties.Resources.resourceMan;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
        get
        {
            return Lorvolin.Dormenex.Properties.Resources.resourceCulture;
        }
        set
        {
            Lorvolin.Dormenex.Properties.Resources.resourceCulture = value;
        }
    }
}
}
