/*
 * UI text with the bound character's localized name, empty while nothing is bound.
 */
using CS.Essentials;

public class CharacterNameText : UIText<IBinding<Character>>
{
	protected override string GetText()
	{
		if (!Source.IsBound)
		{
			return "";
		}
		return Source.Data.Name;
	}
}
