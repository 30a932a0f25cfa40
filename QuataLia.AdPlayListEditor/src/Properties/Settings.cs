using System.Configuration;

namespace QuataLia.AdPlayListEditor.Properties
{
    /// <summary>
    /// 用户设置：界面语言、图片默认播放时间（秒）、默认转场效果和制卡密钥
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// 保存前把每个设置赋值一次：Mono的设置文件会写出全部设置，而仍是默认值的设置会被写成空值
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
            {
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }

        [UserScopedSetting]
        [DefaultSettingValue("en-US")]
        public string Language
        {
            get { return (string)this["Language"]; }
            set { this["Language"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int DefaultSlideMode
        {
            get { return (int)this["DefaultSlideMode"]; }
            set { this["DefaultSlideMode"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public int DefaultImageInterval
        {
            get { return (int)this["DefaultImageInterval"]; }
            set { this["DefaultImageInterval"] = value; }
        }

        /// <summary>
        /// 各文件对话框最后使用的文件夹，键为对话框的名称
        /// </summary>
        [UserScopedSetting]
        public QuataLia.PackageCore.SerializableStringDictionary LastFolders
        {
            get { return (QuataLia.PackageCore.SerializableStringDictionary)this["LastFolders"]; }
            set { this["LastFolders"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("12345678")]
        public string AdpKey
        {
            get { return (string)this["AdpKey"]; }
            set { this["AdpKey"] = value; }
        }
    }
}
