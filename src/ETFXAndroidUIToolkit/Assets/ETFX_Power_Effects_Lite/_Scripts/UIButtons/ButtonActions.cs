/*
 * Button roles for stepping back or forward; NotDefined is the default zero value.
 */
using UnityEngine;

namespace ETFXPEL
{
    public enum ButtonTypes { NotDefined, Previous, Next };
}
