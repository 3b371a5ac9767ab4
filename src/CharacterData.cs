/// <summary>
/// Pairs a character name with a CharacterElement value struct of float combat stats plus an
/// isSingleAttack flag; being a struct, element is copied on assignment.
/// </summary>
public class CharacterData {
    public string characterName;
    public CharacterElement element;

    public struct CharacterElement
    {
        public float attackInternal;
        public float attackRange;
        public float blood;
        public float critate;
        public bool isSingleAttack;
        public float missrate;
        public float skillCDtime;
        public float skillDamage;
        public float skillRange;
        public float strength;
    }
}
