/*
 * Declares five assembly-level attributes. Three hold a bool and two hold a string, each set once
 * by the constructor and returned unchanged by a get-only property. AllowMultiple keeps its
 * default of false, so each may appear at most once per assembly. The values can be read back
 * through reflection on the assembly.
 */
using System.Reflection;
using System;
using System.Runtime.InteropServices;

namespace TorvaVel
{
    [ComVisible(true), AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class ThinClient : Attribute
    {
        bool thinClient; // Private instance field.
        /// <summary>
        /// The flag is fixed where the attribute is applied, for example [assembly:
        /// ThinClient(true)]. There is no setter, so it cannot change at run time.
        /// </summary>
        public ThinClient(bool isThinClient) // Constructor.
        {
            this.thinClient = isThinClient;
        }
        public bool IsThinClient
        {
            get
            {
                return (this.thinClient);
            }
        }
    }

    [ComVisible(true), AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class CoBrandProduct : Attribute
    {
        bool isCoBrand; // Private instance field.
        /// <summary>
        /// As with ThinClient, false is also the value a reader gets when it finds this attribute.
        /// </summary>
        public CoBrandProduct(bool iscobrand) // Constructor.
        {
            this.isCoBrand = iscobrand;
        }
        public bool IsCoBrand
        {
            get
            {
                return (this.isCoBrand);
            }
        }
    }
    [ComVisible(true), AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class IsCustomBuildSetup : Attribute
    {
        bool isCustomBuild; // Private instance field.
        public IsCustomBuildSetup(bool iscustombuild) // Constructor.
        {
            this.isCustomBuild = iscustombuild;
        }
        public bool IsCustomBuild
        {
            get
            {
                return (this.isCustomBuild);
            }
        }
    }
    [ComVisible(true), AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class ProductSignupLink : Attribute
    {
        string signUpLink; // Private instance field.
        /// <summary>
        /// The link is stored exactly as given, so null or an empty string reaches SignupLink
        /// unchanged.
        /// </summary>
        public ProductSignupLink(string signuplink) // Constructor.
        {
            this.signUpLink = signuplink;
        }
        public string SignupLink
        {
            get
            {
                return (this.signUpLink);
            }
        }
    }

    [ComVisible(true), AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class LocalSetupTag : Attribute
    {
        string localSetup; // Private instance field.
        /// <summary>
        /// Like ProductSignupLink, this stores its string without trimming or checking it.
        /// </summary>
        public LocalSetupTag(string _localSetup) // Constructor.
        {
            localSetup = _localSetup;
        }
        public string LocalSetup
        {
            get
            {
                return (localSetup);
            }
        }
    }
}
