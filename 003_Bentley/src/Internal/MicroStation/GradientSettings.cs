/*
 * Reads and writes the gradient fill settings held in the current active settings, through a
 * pointer to their native gradient record. The pointer is taken from g_currSettings once, when the
 * object is created. Every property then calls gradientSymb getters and setters on that record, so
 * writes change the native settings directly and reads see the current native values.
 */
namespace Bentley.Internal.MicroStation
{
    using Bentley.Ustn;
    using System;
    using System.Runtime.InteropServices;

    public class GradientSettings
    {
        public static readonly int MaxGradientKeys = 8;

        /// <summary>
        /// The field initializer runs before the constructor body, so the pointer is fixed at
        /// creation. If g_currSettings later refers to other settings, this object still targets
        /// the record it was given.
        /// </summary>
        private unsafe Bentley.Ustn.GradientSettings* m_gradientSettings = Module1.activeSettings_getGradientSettings(Module1.g_currSettings);
        private bool m_bDestroy;

        public unsafe GradientSettings()
        {
            this.m_bDestroy = false;
        }

        public unsafe bool Active
        {
            // The bool is marshaled as one byte for native interop.
            [return: MarshalAs(UnmanagedType.U1)]
            get => 
                Module1.gradientSymb_isActive(&(this.m_gradientSettings->gradient));
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.gradientSymb_setActive(&(this.m_gradientSettings->gradient), value);
            }
        }
        /// <summary>
        /// KeyCount is read-only here. MaxGradientKeys (8) is a separate constant that none of
        /// these accessors consults.
        /// </summary>
        public unsafe int KeyCount =>
            Module1.gradientSymb_getKeyCount(&(this.m_gradientSettings->gradient));

        public unsafe GradientMode Mode
        {
            // Converts between the managed and native GradientMode enums by numeric value, so
            // their members must keep matching numbers.
            get => 
                (GradientMode) Module1.gradientSymb_getMode(&(this.m_gradientSettings->gradient));
            set
            {
                Module1.gradientSymb_setMode(&(this.m_gradientSettings->gradient), (global::GradientMode) value);
            }
        }
        public unsafe ushort Flags
        {
            get => 
                Module1.gradientSymb_getFlags(&(this.m_gradientSettings->gradient));
            set
            {
                Module1.gradientSymb_setFlags(&(this.m_gradientSettings->gradient), value);
            }
        }
        public unsafe double Shift
        {
            get => 
                Module1.gradientSymb_getShift(&(this.m_gradientSettings->gradient));
            set
            {
                Module1.gradientSymb_setShift(&(this.m_gradientSettings->gradient), value);
            }
        }
        public unsafe double Tint
        {
            get => 
                Module1.gradientSymb_getTint(&(this.m_gradientSettings->gradient));
            set
            {
                Module1.gradientSymb_setTint(&(this.m_gradientSettings->gradient), value);
            }
        }
        public unsafe double Angle
        {
            get => 
                Module1.gradientSymb_getAngle(&(this.m_gradientSettings->gradient));
            set
            {
                Module1.gradientSymb_setAngle(&(this.m_gradientSettings->gradient), value);
            }
        }
    }
}
