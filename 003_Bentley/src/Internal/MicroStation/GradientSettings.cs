namespace Bentley.Internal.MicroStation
{
    using Bentley.Ustn;
    using System;
    using System.Runtime.InteropServices;

    public class GradientSettings
    {
        public static readonly int MaxGradientKeys = 8;

        private unsafe Bentley.Ustn.GradientSettings* m_gradientSettings = Module1.bmt(Module1.g_currSettings);
        private bool m_bDestroy;

        public unsafe GradientSettings()
        {
            this.m_bDestroy = false;
        }

        public unsafe bool Active
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => 
                Module1.bms(&(this.m_gradientSettings->gradient));
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.bmr(&(this.m_gradientSettings->gradient), value);
            }
        }
        public unsafe int KeyCount =>
            Module1.bmq(&(this.m_gradientSettings->gradient));

        public unsafe GradientMode Mode
        {
            get => 
                (GradientMode) Module1.bmp(&(this.m_gradientSettings->gradient));
            set
            {
                Module1.bmo(&(this.m_gradientSettings->gradient), (global::GradientMode) value);
            }
        }
        public unsafe ushort Flags
        {
            get => 
                Module1.bmn(&(this.m_gradientSettings->gradient));
            set
            {
                Module1.bmm(&(this.m_gradientSettings->gradient), value);
            }
        }
        public unsafe double Shift
        {
            get => 
                Module1.bml(&(this.m_gradientSettings->gradient));
            set
            {
                Module1.bmk(&(this.m_gradientSettings->gradient), value);
            }
        }
        public unsafe double Tint
        {
            get => 
                Module1.bmj(&(this.m_gradientSettings->gradient));
            set
            {
                Module1.bmi(&(this.m_gradientSettings->gradient), value);
            }
        }
        public unsafe double Angle
        {
            get => 
                Module1.bmh(&(this.m_gradientSettings->gradient));
            set
            {
                Module1.bmg(&(this.m_gradientSettings->gradient), value);
            }
        }
    }
}
