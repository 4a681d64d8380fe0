namespace iFile.Classes
{
    /// <summary>
    /// An element whose values are written with a given number of decimals (the exchange-rate
    /// elements): Name is the element id (the part of the href after '#').
    /// </summary>
    public class ElementDetailsForDecimal
    {
        public string Name { get; set; }
        public string Decimal { get; set; }
    }
}
