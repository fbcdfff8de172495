namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Writes decimal and double values with exactly two decimals, so 12.5 becomes "12.50" and
    /// 3.456 becomes "3.46"; other types pass through unchanged. Used by the NETFILE XML
    /// serializers.
    /// </summary>
    public class NetfileXmlWriter : System.Xml.XmlTextWriter
    {
        public NetfileXmlWriter(System.IO.MemoryStream stream, System.Text.Encoding encoding) : base(stream, encoding)
        {
        }

        public override void WriteValue(decimal value)
        {
            // The "F2" format uses the current culture, so the decimal separator follows the
            // thread's culture settings.
            base.WriteValue(string.Format("{0:F2}", value));
        }

        public override void WriteValue(double value)
        {
            base.WriteValue(string.Format("{0:F2}", value));
        }

        public override void WriteValue(string value)
        {
            base.WriteValue(value);
        }

        public override void WriteValue(int value)
        {
            base.WriteValue(value);
        }

        public override void WriteValue(object value)
        {
            base.WriteValue(value);
        }
    }
}
