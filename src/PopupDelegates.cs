/// <summary>
/// Callbacks PopupController runs after a popup closes and when the confirm popup's yes is pressed.
/// </summary>
public delegate void popupCloseAfterAction();

public delegate void confirmYesAction();
