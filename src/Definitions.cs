/// <summary>
/// Shared game enums and a delegate. Screen positions use -1, 0 and 1, so center is zero and the
/// sides are signed, and InputEvent is a callback type with no parameters.
/// </summary>
public enum HorizontalScreenPosition
{
    Left = -1,
    Center = 0,
    Right = 1
};

public enum VerticalScreenPosition
{
    Top = 1,
    Center = 0,
    Bottom = -1
};

public enum TrackColliderType
{
    Low = 0,
    High = 1,
    Tall = 2,
    Other = 3
};

public delegate void InputEvent();

public enum IngredientType
{
    Erryt,
    Aurum,
    Kiryt,
    Tyzon,
    Nucifera,
};

public enum PotionType
{
    Brew,
    Tonic,
    Defence = Brew,
};

public enum EquipableItemSlot
{
    Head = 0,
    Body = 1,
    Hips = 2,
    Belt = 3,
    Feet = 4,
};

public enum ItemType
{
    Coin,
    Purse,
    Ingredient,
    Potion,
    Equipable,
    Abstract,
};
