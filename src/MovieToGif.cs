/*
 * Wraps one native converter handle from MovToGif.dll behind managed methods and write-only or
 * read-only properties. A run follows create, then the setters, then addInputFile for each input,
 * then startConvert, and finally delete, which frees the handle. Every instance member checks
 * handle_ first. Without a handle, the setters and addInputFile do nothing, and the getters return
 * fixed values: 0 for step and progress, 1 for totalStep and total, so a caller dividing by a
 * total never divides by zero. FormMain reads the counters and sets cancel from a timer thread
 * while startConvert runs on a worker task.
 */
using System;
using System.Runtime.InteropServices;

namespace TorleZo {
    public class MovieToGif {
        /// <summary>
        /// Native pointer owned by this instance; IntPtr.Zero means no converter exists.
        /// </summary>
        private IntPtr handle_;

        public MovieToGif() {
            handle_ = IntPtr.Zero;
        }

        /// <summary>
        /// Static and independent of any handle; any nonzero native result counts as true.
        /// </summary>
        public static Boolean isRegister() {
            if(GIFAPI_IsRegister() == 0) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Passes str as a UTF-16 string; a nonzero native result means success.
        /// </summary>
        public static Boolean register(string str) {
            if(GIFAPI_Register(str) == 0) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Returns -1 without calling native code when no handle exists; otherwise returns the
        /// native result. FormMain runs it on a worker task and treats the task's completion as the
        /// end of the run.
        /// </summary>
        public int startConvert(string outputFile) {
            int result = -1;
            if(handle_ != IntPtr.Zero) {
                result = GIFAPI_StartConvert(handle_, outputFile);
            }
            return result;
        }

        public void addInputFile(string inputFile) {
            if(handle_ != IntPtr.Zero) {
                GIFAPI_AddInputFile(handle_, inputFile);
            }
        }

        /// <summary>
        /// Calling it again keeps the existing handle rather than creating another. Returns false
        /// only if the native call yields a null pointer.
        /// </summary>
        public Boolean create() {
            if(handle_ == IntPtr.Zero) {
                handle_ = GIFAPI_CreateConverter();
            }
            return (handle_ != IntPtr.Zero) ? true : false;
        }

        /// <summary>
        /// Zeroing handle_ after freeing it makes repeated calls harmless, and every other member
        /// then falls back to its no-handle behaviour.
        /// </summary>
        public void delete() {
            if(handle_ != IntPtr.Zero) {
                GIFAPI_DeleteConverter(handle_);
                handle_ = IntPtr.Zero;
            }
        }

        public int fps {
            set {
                if(handle_ != IntPtr.Zero) {
                    GIFAPI_SetFPS(handle_, value);
                }
            }
        }

        public int filter {
            set {
                if(handle_ != IntPtr.Zero) {
                    GIFAPI_SetScaleFilter(handle_, value);
                }
            }
        }

        public int loopCount {
            set {
                if(handle_ != IntPtr.Zero) {
                    GIFAPI_SetLoop(handle_, value);
                }
            }
        }

        public int width {
            set {
                if(handle_ != IntPtr.Zero) {
                    GIFAPI_SetWidth(handle_, value);
                }
            }
        }

        public Boolean frameBlend {
            set {
                if(handle_ != IntPtr.Zero) {
                    // Boolean settings cross the native boundary as 1 or 0, here and in
                    // inputWidth, inputFPS and cancel.
                    GIFAPI_SetFrameBlend(handle_, (value) ? 1 : 0);
                }
            }
        }

        public Boolean inputWidth {
            set {
                if(handle_ != IntPtr.Zero) {
                    GIFAPI_SetInputWidth(handle_, (value) ? 1 : 0);
                }
            }
        }

        public Boolean inputFPS {
            set {
                if(handle_ != IntPtr.Zero) {
                    GIFAPI_SetInputFPS(handle_, (value) ? 1 : 0);
                }
            }
        }

        /// <summary>
        /// FormMain combines these four getters as (step*total+progress) out of (total*totalStep).
        /// </summary>
        public int step {
            get {
                if(handle_ != IntPtr.Zero) {
                    return GIFAPI_GetStep(handle_);
                }
                return 0;
            }
        }

        public int totalStep {
            get {
                if(handle_ != IntPtr.Zero) {
                    return GIFAPI_GetTotalStep(handle_);
                }
                return 1;
            }
        }

        public int progress {
            get {
                if(handle_ != IntPtr.Zero) {
                    return GIFAPI_GetProgress(handle_);
                }
                return 0;
            }
        }
        public int total {
            get {
                if(handle_ != IntPtr.Zero) {
                    return GIFAPI_GetTotal(handle_);
                }
                return 1;
            }
        }

        /// <summary>
        /// Write-only; FormMain copies the progress dialog's cancel flag here on every timer tick.
        /// </summary>
        public Boolean cancel {
            set {
                if(handle_ != IntPtr.Zero) {
                    GIFAPI_SetCancel(handle_, (value) ? 1 : 0);
                }
            }
        }


        public delegate int ProgressCallback(int step, int totalStep, int progress, int total);

        /// <summary>
        /// Entry points are bound by name, and SetLastError = false means the runtime does not save
        /// the native last-error code after each call.
        /// </summary>
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_IsRegister")]
        static extern int GIFAPI_IsRegister();
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_Register")]
        static extern int GIFAPI_Register([MarshalAs(UnmanagedType.LPWStr)]string str);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_CreateConverter")]
        static extern IntPtr GIFAPI_CreateConverter();
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_DeleteConverter")]
        static extern void GIFAPI_DeleteConverter(IntPtr handle);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_StartConvert")]
        static extern int GIFAPI_StartConvert(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)]string filename);
        /// <summary>
        /// File names are marshalled as null-terminated UTF-16 strings.
        /// </summary>
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_AddInputFile")]
        static extern void GIFAPI_AddInputFile(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)]string filename);

        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_SetFPS")]
        static extern void GIFAPI_SetFPS(IntPtr handle, int fps);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_SetScaleFilter")]
        static extern void GIFAPI_SetScaleFilter(IntPtr handle, int filter);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_SetLoop")]
        static extern void GIFAPI_SetLoop(IntPtr handle, int loop);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_SetWidth")]
        static extern void GIFAPI_SetWidth(IntPtr handle, int w);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_SetFrameBlend")]
        static extern void GIFAPI_SetFrameBlend(IntPtr handle, int f);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_SetInputWidth")]
        static extern void GIFAPI_SetInputWidth(IntPtr handle, int w);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_SetInputFPS")]
        static extern void GIFAPI_SetInputFPS(IntPtr handle, int f);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_SetCallback")]
        static extern void GIFAPI_SetCallback(IntPtr handle, ProgressCallback callback);

        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_GetStep")]
        static extern int GIFAPI_GetStep(IntPtr handle);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_GetTotalStep")]
        static extern int GIFAPI_GetTotalStep(IntPtr handle);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_GetProgress")]
        static extern int GIFAPI_GetProgress(IntPtr handle);
        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_GetTotal")]
        static extern int GIFAPI_GetTotal(IntPtr handle);

        [DllImport("MovToGif.dll", SetLastError = false, EntryPoint = "GIFAPI_SetCancel")]
        static extern void GIFAPI_SetCancel(IntPtr handle,int cancel);
    }
}
