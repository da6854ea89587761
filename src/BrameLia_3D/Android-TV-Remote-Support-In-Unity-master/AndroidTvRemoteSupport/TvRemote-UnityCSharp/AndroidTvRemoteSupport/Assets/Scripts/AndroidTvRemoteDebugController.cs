/*
 * Shows Android TV remote input on UI text labels for debugging. Each public handler takes an
 * Input System action callback and passes it to OnInput with its own label and prefix. A performed
 * phase prints the value read from the action. A canceled phase of a button action instead prints
 * a running press count kept per prefix. Update rewrites the device list label every frame, so all
 * Text fields must be assigned before input or the first frame arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace EvneTor.AndroidRemoteSupport.Samples.Scripts
{
    public partial class AndroidTvRemoteDebugController : MonoBehaviour
    {
        public Text DpadText;
        public Text SelectText; 
        public Text BackText;
        public Text MenuText; 
        public Text PlayPauseText;
        public Text RewindText; 
        public Text FastForwardText;
        public Text DeviceName;
        
        void Awake()
        {
        }
        
        public void OnMove(InputAction.CallbackContext ctx)
        {
            OnInput<Vector2>(ctx, DpadText, "Dpad: ");
        }
        
        public void OnSelect(InputAction.CallbackContext ctx)
        {
            OnInput<float>(ctx, SelectText, "Select: ");
        }
        
        public void OnFastForward(InputAction.CallbackContext ctx)
        {
            OnInput<float>(ctx, FastForwardText, "FastForward: ");
        }
        
        public void OnRewind(InputAction.CallbackContext ctx)
        {
            OnInput<float>(ctx, RewindText, "Rewind: ");
        }
        
        public void OnPlayPause(InputAction.CallbackContext ctx)
        {
            OnInput<float>(ctx, PlayPauseText, "PlayPause: ");
        }
        
        public void OnBack(InputAction.CallbackContext ctx)
        {
            OnInput<float>(ctx, BackText, "Back: ");
        }
        
        public void OnMenu(InputAction.CallbackContext ctx)
        {
            OnInput<float>(ctx, MenuText, "Menu: ");
        }
        
        private void Update()
        {
            // Rebuilt from scratch each frame; with no devices the label reads just "Devices: ".
            string deviceNames = string.Empty;
            foreach (InputDevice device in InputSystem.devices)
            {
                // Every entry, including the last, ends with ", ".
                deviceNames += "['" + device.layout + "':'" + device.description.product + "'], ";
            }
            
            SetText(DeviceName, "Devices: ", deviceNames);
        }

        /// <summary>
        /// Keyed by prefix, so each handler's distinct prefix gives it its own counter for the
        /// component's lifetime.
        /// </summary>
        private readonly Dictionary<string, int> _pressCount = new();
        
        private void OnInput<T>(InputAction.CallbackContext ctx, Text text, string prefix) where T : struct
        {
            string value = "";
            
            // For the Vector2 dpad, only performed updates the label, so it keeps the last
            // performed value after release.
            if (ctx.performed)
            {
                value = GetStringValue<T>(ctx.ReadValue<T>());
                SetText(text, prefix, value);
            }
            else if(ctx.canceled && typeof(T) != typeof(Vector2))
            {
                // First release creates the entry at 0; the third Select release then shows
                // "Select: Pressed 3 times".
                if(!_pressCount.ContainsKey(prefix))
                    _pressCount[prefix] = 0;
                
                _pressCount[prefix]++;
                value = $"Pressed {_pressCount[prefix]} times";
                SetText(text, prefix, value);
            }
        }

        private string GetStringValue<T>(T value) where T : struct
        {
            return value.ToString();
        }

        private void SetText(Text text, string prefix, string value)
        {
            text.text = prefix + value;
        }
    }
}
