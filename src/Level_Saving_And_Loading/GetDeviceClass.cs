/*
 * Drives the asynchronous storage-device selector and records the outcome in GotDevice: 0 while
 * none is chosen, 1 when the player picked none, 2 when a device is held. getdevice arms a
 * request, Update opens the selector once armed, and findstoragedevice records the result when the
 * selector completes. Draw shows the optional flag image only in state 1.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Level_Saving_And_Loading
{
    public class GetDeviceClass
    {
        public StorageDevice MainDevice;

        public byte GotDevice;

        bool GetDeviceRequest;

        Texture2D DeviceFlag;
        bool SelectingDevice;
        bool firsttry;

        ValmeRa.Game1 parent;

        TimeSpan devicetime = TimeSpan.Zero;

        public GetDeviceClass(ContentManager Content, string path, ValmeRa.Game1 theparent)
        {
            if (path != null)
                DeviceFlag = Content.Load<Texture2D>(path);

            parent = theparent;
        }

        public void Update(PlayerIndex curindex, ref GameTime time)
        {
            if (GotDevice == 0)
            {
                if (GetDeviceRequest && SelectingDevice == false)
                {
                    // Stamps the start of this attempt so the selector opens no sooner than 100 ms
                    // later.
                    if (!firsttry)
                    {
                        devicetime = time.TotalGameTime;
                        firsttry = true;
                    }
                    // A device kept from a gamer no longer signed in at this index is dropped,
                    // forcing a new selection.
                    if (Gamer.SignedInGamers[curindex] == null && MainDevice != null)
                    {
                        MainDevice = null;
                    }
                    if (MainDevice == null || MainDevice.IsConnected == false)
                    {
                        if (devicetime.TotalMilliseconds + 100 < time.TotalGameTime.TotalMilliseconds)
                        {

                            // The selector cannot open over another Guide screen, so the attempt
                            // restarts and waits another 100 ms.
                            if (Guide.IsVisible == true)
                            {
                                firsttry = false;
                                return;
                            }

                            // Set before opening so later Updates do not open a second selector
                            // while this one is pending.
                            SelectingDevice = true;
                            Guide.BeginShowStorageDeviceSelector(findstoragedevice, "getdevice");

                        }
                    }
                }
            }
            else
            {
                // Exceptions here are discarded and Update returns normally.
                try
                {
                    if (GotDevice == 2 && !MainDevice.IsConnected)
                    {
                        getdevice(ref time, curindex);
                        GetDeviceRequest = false;
                    }
                }
                catch
                {

                }
            }
        }

        void findstoragedevice(System.IAsyncResult result)
        {
            StorageDevice device = Guide.EndShowStorageDeviceSelector(result);
            MainDevice = device;
            SelectingDevice = false;
            // No device chosen: saving is disabled, a message box explains why and the menu
            // selection moves to its first option.
            if (MainDevice == null)
            {
                GotDevice = 1;
                parent.MessageBoxHander.NewMsg("Saving Disabled", "Saving requires a Device. ", "To select a Storage Device", "Return to the title screen.");
                parent.Menus.optSelected = 0;
            }
            else
            {
                GotDevice = 2;
            }
        }

        public void getdevice(ref GameTime time, PlayerIndex curindex)
        {
            // Does nothing while a request is pending; otherwise clears the device and state so
            // Update starts a fresh selection.
            if (GetDeviceRequest == false)
            {
                GetDeviceRequest = true;
                MainDevice = null;
                GotDevice = 0;
                firsttry = false;
            }
        }

        public void Draw(ref SpriteBatch sb)
        {
            if (GotDevice == 1 && DeviceFlag != null)
                sb.Draw(DeviceFlag, Vector2.Zero, Color.White);
        }
    }
}
