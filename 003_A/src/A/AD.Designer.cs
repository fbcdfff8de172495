namespace A {
    using System.Drawing;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class AD {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal AD() {}

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (((object) (AD.resourceMan) == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(DO.M(629325), typeof(AD).Assembly);
                    AD.resourceMan = temp;
                }
                return AD.resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return AD.resourceCulture; }
            set { AD.resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap No {
            get {
                object obj = ResourceManager.GetObject(DO.M(19347), AD.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap nt_infoE {
            get {
                object obj = ResourceManager.GetObject(DO.M(629334), AD.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Warning {
            get {
                object obj = ResourceManager.GetObject(DO.M(629351), AD.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
