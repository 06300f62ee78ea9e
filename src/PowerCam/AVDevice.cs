using System.Management;

namespace PowerCam {
    public class AVDevice {
        public string Category = "";
        public string Name = "";

        /// <summary>
        /// Copies both fields. A null src throws.
        /// </summary>
        public void CopyFrom(AVDevice src) {
            this.Category = src.Category;
            this.Name = src.Name;
        }

        public AVDevice() { }
    }


}
