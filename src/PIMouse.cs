namespace ZenroZa.UI.Input
{
    public class PIMouse
    {
        private static bool s_EnabledEvents = true;

        private PIMouse()
        {
        }

        /// <summary>
        /// Gets or sets whether the application hook raises mouse events at all.
        /// </summary>
        public static bool EnabledEvents
        {
            get { return s_EnabledEvents; }
            set { s_EnabledEvents = value; }
        }
    }
}
