using System;

[Serializable]
public enum buttonType
{
}
