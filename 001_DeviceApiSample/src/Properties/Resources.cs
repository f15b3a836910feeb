#pragma warning disable 1591

namespace DeviceApiSample.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager _resMgr;

        private static global::System.Globalization.CultureInfo _resCulture;

        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Created lazily on first access; two threads racing here may each build one, and
                // the last assignment wins.
                if ((_resMgr == null)) {
                    // Looks up the embedded resources by this fixed name in this assembly;
                    // renaming the namespace or resource file breaks lookups.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DeviceApiSample.Properties.Resources", typeof(Resources).Assembly);
                    _resMgr = temp;
                }
                return _resMgr;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                // Null means lookups fall back to the current thread's CurrentUICulture.
                return _resCulture;
            }
            set {
                _resCulture = value;
            }
        }
    }
}
