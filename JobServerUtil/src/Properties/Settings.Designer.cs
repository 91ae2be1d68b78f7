namespace JobServerUtil.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("tcp://localhost:555/QuartzScheduler")]
        public string ServerAddress
        {
            get { return ((string)(this["ServerAddress"])); }
            set { this["ServerAddress"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("QuartzServer")]
        public string ServiceName
        {
            get { return ((string)(this["ServiceName"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("quartz_jobs.xml")]
        public string JobConfigFileName
        {
            get { return ((string)(this["JobConfigFileName"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Quartz.Server.exe.config")]
        public string JobServerConfigFileName
        {
            get { return ((string)(this["JobServerConfigFileName"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("dralerio.cfg")]
        public string DraleRioConfigFileName
        {
            get { return ((string)(this["DraleRioConfigFileName"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BackupDB.bat")]
        public string BackupDBScriptFileName
        {
            get { return ((string)(this["BackupDBScriptFileName"])); }
        }
    }
}
