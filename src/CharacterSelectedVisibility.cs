/*
 * Binds the generic binding-match visibility behaviour to Character, adding no members of its own.
 */
using CS.Essentials;

public class CharacterSelectedVisibility : BindingMatchVisibility<Character>
{
}
