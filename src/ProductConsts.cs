/*
 * Product name and display description kept as compile-time constants.
 */
using System.Runtime.InteropServices;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(false)]
    public static class ProductConsts
    {
        public const string PRODUCT_NAME = "Pilot-ShellExtensions";
        public const string PRODUCT_DESCRIPTION = "Pilot Shell Extensions";
    }
}
