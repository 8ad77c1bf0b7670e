/// <summary>
/// A delegate that receives a ButtonProperty when invoked.
/// </summary>
public delegate void ArchButtonClickEvent(ButtonProperty property);
