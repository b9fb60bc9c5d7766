using UnityEngine;

namespace GoogleMobileAds.Api
{
/// <summary>
/// Specifies where a banner ad or native express ad should be placed within
/// the game view.
/// </summary>
public enum AdPosition
{
    /// <summary>
    /// Top, horizontally centered.
    /// </summary>
    Top,

    /// <summary>
    /// Bottom, horizontally centered.
    /// </summary>
    Bottom,

    /// <summary>
    /// Upper left corner.
    /// </summary>
    TopLeft,

    /// <summary>
    /// Upper right corner.
    /// </summary>
    TopRight,

    /// <summary>
    /// Bottom left corner.
    /// </summary>
    BottomLeft,

    /// <summary>
    /// Bottom right corner.
    /// </summary>
    BottomRight,

    /// <summary>
    /// Center, horizontally and vertically.
    /// </summary>
    Center
}

/// <summary>
/// User's gender.
/// </summary>
public enum Gender
{
    /// <summary>
    /// Default.
    /// </summary>
    Unknown,

    /// <summary>
    /// Male.
    /// </summary>
    Male,

    /// <summary>
    /// Female
    /// </summary>
    Female
}

/// <summary>
/// List of possible native ad types
/// </summary>
public enum NativeAdType
{
    /// <summary>
    /// Custom format template type.
    /// </summary>
    CustomTemplate
}
}
