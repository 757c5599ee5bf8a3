namespace tornevo.Core.Output.Components
{
    /// <summary>
    /// The console colour themes (AnsiComponentsUtils.AllThemes holds the styles of each).
    /// </summary>
    public enum StyleTheme
    {
        ModernDark,
        OceanBlue,
        Sunset,
        GruvboxWarm,
        HighContrast,
        NordicMinimal,
        TokyoNight,
        VibrantContrast,
        Orange,
    }
}
