/*
 * Declares two internal classes both named firstclass, kept apart by the namespaces mynamespaceA
 * and mynamespaceB. Each oneclass method logs its own fixed line.
 */
using UnityEngine;

namespace mynamespaceA
{
    class firstclass
    {
        public void oneclass()
        {
            Debug.Log("----1111111");
        }
    }
}

namespace mynamespaceB
{
    class firstclass
    {
        public void oneclass()
        {
            Debug.Log("----22222222222");
        }
    }

}
