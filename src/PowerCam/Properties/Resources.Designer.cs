namespace PowerCam.Properties {
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PowerCam.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap HiRes_CN {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("HiRes_CN")));
            }
        }

        internal static global::System.Drawing.Bitmap HiRes_EN {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("HiRes_EN")));
            }
        }

        internal static global::System.Drawing.Bitmap HiRes_TW {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("HiRes_TW")));
            }
        }

        internal static global::System.Drawing.Bitmap LoRes_CN {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("LoRes_CN")));
            }
        }

        internal static global::System.Drawing.Bitmap LoRes_EN {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("LoRes_EN")));
            }
        }

        internal static global::System.Drawing.Bitmap LoRes_TW {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("LoRes_TW")));
            }
        }
    }
}
