using UnityEngine;
using UnityEngine.UI;
using System;

namespace EvneTor.TvRemoteSupport.Scripts
{
    /// <summary>
    /// Each value ORs a device bit with its source class bit, e.g. Dpad = 0x200 | 0x1 = 0x201, so
    /// members of one class share the class bit.
    /// </summary>
    [Flags]
    internal enum AndroidInputSource
    {
        Keyboard        = 0x00000100 | 0x00000001, //SOURCE_CLASS_BUTTON | SOURCE_KEYBOARD
        Dpad            = 0x00000200 | 0x00000001, //SOURCE_CLASS_BUTTON | SOURCE_DPAD
        Gamepad         = 0x00000400 | 0x00000001, //SOURCE_CLASS_BUTTON | SOURCE_GAMEPAD
        Touchscreen     = 0x00001000 | 0x00000002, //SOURCE_CLASS_POINTER | SOURCE_TOUCHSCREEN
        Mouse           = 0x00002000 | 0x00000002, //SOURCE_CLASS_POINTER | SOURCE_MOUSE
        Stylus          = 0x00004000 | 0x00000002, //SOURCE_CLASS_POINTER | SOURCE_STYLUS
        Trackball       = 0x00010000 | 0x00000004, //SOURCE_CLASS_TRACKBALL | SOURCE_TRACKBALL
        Touchpad        = 0x00100000 | 0x00000008, //SOURCE_CLASS_POSITION | SOURCE_TOUCHPAD
        Joystick        = 0x01000000 | 0x00000010 //SOURCE_CLASS_JOYSTICK | SOURCE_JOYSTICK
    }
}
