namespace CyraTo.Common
{
    /// <summary>
    /// Тип рекламного блока
    /// </summary>
    public enum AdUnitType
    {
        /// <summary>
        /// Типа Баннер
        /// </summary>
        banner = 0,

        /// <summary>
        /// Полноэкранная реклама
        /// </summary>
        interstitial = 1,

        /// <summary>
        /// Видео реклама вознаграждения
        /// </summary>
        reward = 2,

        /// <summary>
        /// Нативная реклама
        /// </summary>
        native = 3
    }
}
