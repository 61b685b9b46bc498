/// <summary>The goods that can be bought through billing; each value is the good's pay id.</summary>
public enum PayType
{
    NewPlayerGift = 1,
    CoinGift,
    JewelGift,
    CharactersGift,
    PetGift = 15,
    MonthCardGift,
    OneKey2FullLV = 12,
    OneKey2FullPet = 7,
}
