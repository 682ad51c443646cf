/*
 * A forward enumerator that advances one sample per MoveNext until the cursor reaches the source's
 * sample count. The parameterless constructor leaves EnumData null for a subclass to supply
 * through SetData.
 */
namespace InterfaceFactoryNS.Interfaces
{
    public class EnumeratorForward<T> : DataEnumeratorTemplateV2<T>
    {
        public EnumeratorForward(IEnumData<T> data)
        {
            EnumData =  data;
        }
        protected void SetData(IEnumData<T> data)
        {
            EnumData = data;
        }

        public EnumeratorForward()
        {
            EnumData = null;
        }

        public override bool MoveNext()
        {
            position++;
            return position < TotalNumberOfSamples();
        }
    }
}
