/*
 * Which popup the main menu shows over its buttons; None shows the buttons themselves.
 */
public enum PopUp {
	None,
	Help,
	Credits,
	Options,
	Gallery,
	ChooseLanguage
}
