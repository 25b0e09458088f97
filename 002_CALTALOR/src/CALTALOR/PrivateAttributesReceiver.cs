using System;

namespace CALTALOR
{
	public partial class QUAVENIA
	{
        internal partial class PrivateAttributesReceiver
        {
            // Strings travel with '%' written as "%0" and ';' as "%1" ("%2" alone is the empty array).
            public static string[] ReadValueAsStringArray(string valuearray)
            {
                string[] products = SplitValueArray(valuearray);

                for (int i = 0; i < products.Length; i++)
                {
                    products[i] = products[i].Replace("%1", ";").Replace("%0", "%");
                }
                return products;
            }
        }
	}
}
