/// <summary>The goods that can be bought through billing.</summary>
public enum PayType
{
    NewPlayerGift,
    CoinGift,
    JewelGift,
    CharactersGift,
    PetGift,
    MonthCardGift,
    OneKey2FullLV,
    OneKey2FullPet,
}
