/// <summary>The billing versions that change how pay boxes are laid out.</summary>
public enum PayVersionItemType
{
    ChangWan,
    GuangDian,
}
