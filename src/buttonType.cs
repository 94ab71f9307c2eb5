/// <summary>
/// buttonType declares no named values, so its only ready-made value is default, which is 0.
/// </summary>
public enum buttonType
{
}
