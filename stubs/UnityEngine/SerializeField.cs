// Stand-in for Unity's SerializeField: a private field that Instantiate copies too.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
