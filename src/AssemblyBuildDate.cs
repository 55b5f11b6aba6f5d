/*
 * Declares an assembly-level attribute that keeps the string passed to its constructor and returns
 * it unchanged through the read-only BuildDate property. The string is not parsed or checked.
 */
using System;
using System.Runtime.InteropServices;

namespace TorvaVel
{
    [ComVisible(true), AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class AssemblyBuildDate : Attribute
    {
        private String buildDate; // Private instance field.
        public AssemblyBuildDate(String builddate) // Constructor.
        {
            this.buildDate = builddate;
        }
        public String BuildDate
        {
            get
            {
                return (this.buildDate);
            }
        }
    }
}
