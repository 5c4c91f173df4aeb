public class CharacterSelectedVisibility : BindingMatchVisibility<Character>
{
}
