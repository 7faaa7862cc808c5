// The names are the companions' PlayerPrefs keys and their store titles.
public enum CompanionTypeEnum
{
	firefly,
	owl,
	bat
}
