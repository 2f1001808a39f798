// Stands in for SharpShell's attributes: only what the extension uses of them.
using System;

namespace SharpShell.Attributes
{
    public enum AssociationType
    {
        Class,
        AllFiles,
        Directory
    }

    // Tells Explorer which items the extension is registered for; nothing registers it here.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class COMServerAssociationAttribute : Attribute
    {
        public COMServerAssociationAttribute(AssociationType associationType, params string[] associations)
        {
        }
    }
}
