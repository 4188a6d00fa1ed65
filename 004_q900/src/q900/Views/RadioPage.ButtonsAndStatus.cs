/*
 * Handles the radio page's buttons, the BLE receive path and the redraw of the readouts. Most
 * buttons time the press with their own Stopwatch: a release before 500 ms counts as a short
 * press, a later one as a long press, and each does a different action. Commands go out through
 * BLE.TXSend while EnableUpdate is false, so the polling loop queues no requests during them.
 * BLE_OnRX assembles chunks in the static buff into A5-headed status, frequency and EXT frames or
 * 7E-headed spectrum rows, and stores the results in status, ext and fft. UpdateView, called from
 * both loops, draws the readouts from status.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace q900.Views
{
    public partial class RadioPage : ContentPage
    {
        // ------------------------------------------------------------
        // 動作設定ボタン群
        // ------------------------------------------------------------
        private async void BTN_TURN_Released(object sender, EventArgs e)
        {
            // TURN: a short press toggles transmit enable from the current status, sending TT(0)
            // when EN_T is true and TT(1) when it is false; a long press sends TT(2). Nothing is
            // sent before a status has arrived.
            EnableUpdate = false;

            if (this.SW_TURN.ElapsedMilliseconds < 500)
            {
                await Task.Delay(100);
                if (this.status != null)
                {
                    if (this.status.EN_T)
                        await BLE.TXSend(Q900Protocol.TT(0));
                    else
                        await BLE.TXSend(Q900Protocol.TT(1));
                }
            }
            else
            {
                if (this.status != null)
                    await BLE.TXSend(Q900Protocol.TT(2));
            }

            // Polling is turned back on in every branch, including when status is null and nothing
            // was sent.
            EnableUpdate = true;
        }

        private void BTN_AB_Pressed(object sender, EventArgs e)
        {
            // Reset before Start so the reading covers only this press; the other Pressed handlers
            // follow the same pattern.
            this.SW_AB.Reset();
            this.SW_AB.Start();
        }

        private async void BTN_AB_Released(object sender, EventArgs e)
        {
            EnableUpdate = false;

            // A short press switches to the other VFO, sending AB(1) on VFO A and AB(0) on VFO B;
            // a long press sends AB(2).
            if (this.SW_AB.ElapsedMilliseconds < 500)
            {
                await Task.Delay(100);

                if (this.status != null)
                {
                    if (this.status.Channel == EChannel.VFO_A)
                    {
                        await BLE.TXSend(Q900Protocol.AB(1));
                    }
                    else
                    {
                        await BLE.TXSend(Q900Protocol.AB(0));
                    }
                }
            }
            else
            {
                if (this.status != null)
                    await BLE.TXSend(Q900Protocol.AB(2));
            }

            EnableUpdate = true;
        }

        private void BTN_NR_Pressed(object sender, EventArgs e)
        {
            this.SW_NR.Reset();
            this.SW_NR.Start();
        }

        private async void BTN_NR_Released(object sender, EventArgs e)
        {
            EnableUpdate = false;

            await Task.Delay(100);

            // The stopwatch is never stopped, so this reading includes the 100 ms pause. A release
            // 450 ms after the press reads about 550 ms and counts as long, so a short press here
            // needs a release under about 400 ms.
            if (this.SW_NR.ElapsedMilliseconds < 500)
            {
                if (this.status != null)
                {
                    // A short press swaps NB for NR and NR for NB, each time as an NR command
                    // followed by an NB command; when neither is on it sends nothing.
                    if (this.status.NRNB == ENRNB.NB)
                    {
                        await BLE.TXSend(Q900Protocol.NR(1));
                        await BLE.TXSend(Q900Protocol.NB(0));
                    }
                    else
                    if (this.status.NRNB == ENRNB.NR)
                    {
                        await BLE.TXSend(Q900Protocol.NR(0));
                        await BLE.TXSend(Q900Protocol.NB(1));
                    }
                }
            }
            else
            {
                if (this.status != null)
                {
                    // A long press turns NR on from the off state and otherwise turns both NR and
                    // NB off.
                    if (this.status.NRNB == ENRNB.NONE)
                    {
                        await BLE.TXSend(Q900Protocol.NR(1));
                        await BLE.TXSend(Q900Protocol.NB(0));
                    }
                    else
                    {
                        await BLE.TXSend(Q900Protocol.NR(0));
                        await BLE.TXSend(Q900Protocol.NB(0));
                    }
                }
            }

            EnableUpdate = true;
        }

        private void BTN_DSP_Pressed(object sender, EventArgs e)
        {
            this.SW_DSP.Reset();
            this.SW_DSP.Start();
        }

        private async void BTN_DSP_Released(object sender, EventArgs e)
        {
            // DSP has only a short-press action: it opens DSPPage with the last EXT data once one
            // has been received.
            if (this.SW_DSP.ElapsedMilliseconds < 500)
            {
                if (this.ext != null)
                    await this.Navigation.PushAsync(new DSPPage(this.ext));
            }
        }

        private void BTN_PA_Pressed(object sender, EventArgs e)
        {
            this.SW_PA.Reset();
            this.SW_PA.Start();
        }

        private async void BTN_PA_Released(object sender, EventArgs e)
        {
            if (this.SW_PA.ElapsedMilliseconds < 500)
            {
                // A short press opens PAPage, gated on status but given ext. A long press toggles
                // high power, sending HPOWER(0) when EN_HP is true and HPOWER(1) when it is false.
                if (this.status != null)
                    await this.Navigation.PushAsync(new PAPage(this.ext));
            }
            else
            {
                EnableUpdate = false;

                await Task.Delay(100);
                if (this.status != null)
                {
                    if (this.status.EN_HP == true)
                        await BLE.TXSend(Q900Protocol.HPOWER(0));
                    else
                        await BLE.TXSend(Q900Protocol.HPOWER(1));
                }
                EnableUpdate = true;
            }
        }

        private void BTN_BW_Pressed(object sender, EventArgs e)
        {
            this.SW_BW.Reset();
            this.SW_BW.Start();
        }

        private void BTN_BW_Released(object sender, EventArgs e)
        {
            // These pushes are not awaited. A short press opens FilterPage once a status exists; a
            // long press opens BWPage with the EXT data.
            if (this.SW_BW.ElapsedMilliseconds < 500)
            {
                if (this.status != null)
                {
                    this.Navigation.PushAsync(new FilterPage());
                }
            }
            else
            {
                if (this.ext != null)
                    this.Navigation.PushAsync(new BWPage(this.ext));
            }
        }

        private async void BTN_PTT_Pressed(object sender, EventArgs e)
        {
            this.SW_PTT.Reset();
            this.SW_PTT.Start();
            // Polling stays off the whole time PTT is held; only the release handler turns it back
            // on, after PTT_OFF is sent.
            EnableUpdate = false;

            await Task.Delay(100);
            if (this.status != null)
            {
                try
                {
                    // Send errors are swallowed, so a failed PTT command does not end this async
                    // void handler with an exception.
                    await BLE.TXSend(Q900Protocol.PTT_ON());
                }
                catch { }
            }
        }

        private async void BTN_PTT_Released(object sender, EventArgs e)
        {
            await Task.Delay(100);
            if (this.status != null)
            {
                try
                {
                    // PTT_OFF is attempted whether or not PTT_ON succeeded, and polling is
                    // re-enabled even if this send fails.
                    await BLE.TXSend(Q900Protocol.PTT_OFF());
                }
                catch { }
            }

            EnableUpdate = true;
        }

        private void BTN_USB_Pressed(object sender, EventArgs e)
        {
            this.SW_USB.Reset();
            this.SW_USB.Start();
        }

        private async void BTN_USB_Released(object sender, EventArgs e)
        {
            EnableUpdate = false;

            await Task.Delay(100);
            if (this.status != null)
            {
                try
                {
                    // Mode sets both VFOs at once, so the VFO not being changed is sent with its
                    // current mode. For example, on VFO B with VFO A in LSB, this sends Mode(LSB,
                    // USB).
                    if (this.status.Channel == EChannel.VFO_A)
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)EMODE.USB, (byte)this.status.VFOB_MODE));
                    }
                    else
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)this.status.VFOA_MODE, (byte)EMODE.USB));
                    }
                }
                catch { }
            }
            // Any send error is swallowed and polling is still restored.
            EnableUpdate = true;
        }

        private void BTN_LSB_Pressed(object sender, EventArgs e)
        {
            this.SW_LSB.Reset();
            this.SW_LSB.Start();
        }

        private async void BTN_LSB_Released(object sender, EventArgs e)
        {
            EnableUpdate = false;

            await Task.Delay(100);
            if (this.status != null)
            {
                try
                {
                    if (this.status.Channel == EChannel.VFO_A)
                    {
                        // The mode buttons below differ only in the EMODE value sent for the
                        // active VFO; each value is cast to byte, so the enum's underlying numbers
                        // are what reach Mode.
                        await BLE.TXSend(Q900Protocol.Mode((byte)EMODE.LSB, (byte)this.status.VFOB_MODE));
                    }
                    else
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)this.status.VFOA_MODE, (byte)EMODE.LSB));
                    }
                }
                catch { }
            }
            EnableUpdate = true;
        }

        private void BTN_CWR_Pressed(object sender, EventArgs e)
        {
            this.SW_CWR.Reset();
            this.SW_CWR.Start();
        }

        private async void BTN_CWR_Released(object sender, EventArgs e)
        {
            EnableUpdate = false;

            await Task.Delay(100);
            if (this.status != null)
            {
                try
                {
                    if (this.status.Channel == EChannel.VFO_A)
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)EMODE.CWR, (byte)this.status.VFOB_MODE));
                    }
                    else
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)this.status.VFOA_MODE, (byte)EMODE.CWR));
                    }
                }
                catch { }
            }
            EnableUpdate = true;
        }

        private void BTN_CWL_Pressed(object sender, EventArgs e)
        {
            this.SW_CWL.Reset();
            this.SW_CWL.Start();
        }

        private async void BTN_CWL_Released(object sender, EventArgs e)
        {
            EnableUpdate = false;

            await Task.Delay(100);
            if (this.status != null)
            {
                try
                {
                    if (this.status.Channel == EChannel.VFO_A)
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)EMODE.CWL, (byte)this.status.VFOB_MODE));
                    }
                    else
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)this.status.VFOA_MODE, (byte)EMODE.CWL));
                    }
                }
                catch { }
            }
            EnableUpdate = true;
        }

        private void BTN_AM_Pressed(object sender, EventArgs e)
        {
            this.SW_AM.Reset();
            this.SW_AM.Start();
        }

        private async void BTN_AM_Released(object sender, EventArgs e)
        {
            EnableUpdate = false;

            await Task.Delay(100);
            if (this.status != null)
            {
                try
                {
                    if (this.status.Channel == EChannel.VFO_A)
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)EMODE.AM, (byte)this.status.VFOB_MODE));
                    }
                    else
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)this.status.VFOA_MODE, (byte)EMODE.AM));
                    }
                }
                catch { }
            }
            EnableUpdate = true;
        }

        private void BTN_WFM_Pressed(object sender, EventArgs e)
        {
            this.SW_WFM.Reset();
            this.SW_WFM.Start();
        }

        private async void BTN_WFM_Released(object sender, EventArgs e)
        {
            EnableUpdate = false;

            await Task.Delay(100);
            if (this.status != null)
            {
                try
                {
                    if (this.status.Channel == EChannel.VFO_A)
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)EMODE.WFM, (byte)this.status.VFOB_MODE));
                    }
                    else
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)this.status.VFOA_MODE, (byte)EMODE.WFM));
                    }
                }
                catch { }
            }
            EnableUpdate = true;
        }

        private void BTN_NFM_Pressed(object sender, EventArgs e)
        {
            this.SW_NFM.Reset();
            this.SW_NFM.Start();
        }

        private async void BTN_NFM_Released(object sender, EventArgs e)
        {
            EnableUpdate = false;

            await Task.Delay(100);
            if (this.status != null)
            {
                try
                {
                    if (this.status.Channel == EChannel.VFO_A)
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)EMODE.NFM, (byte)this.status.VFOB_MODE));
                    }
                    else
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)this.status.VFOA_MODE, (byte)EMODE.NFM));
                    }
                }
                catch { }
            }
            EnableUpdate = true;
        }

        private void BTN_DIGI_Pressed(object sender, EventArgs e)
        {
            this.SW_DIGI.Reset();
            this.SW_DIGI.Start();
        }

        private async void BTN_DIGI_Released(object sender, EventArgs e)
        {
            EnableUpdate = false;

            await Task.Delay(100);
            if (this.status != null)
            {
                try
                {
                    if (this.status.Channel == EChannel.VFO_A)
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)EMODE.DIGI, (byte)this.status.VFOB_MODE));
                    }
                    else
                    {
                        await BLE.TXSend(Q900Protocol.Mode((byte)this.status.VFOA_MODE, (byte)EMODE.DIGI));
                    }
                }
                catch { }
            }
            EnableUpdate = true;
        }

        private void BTN_BLE_Pressed(object sender, EventArgs e)
        {
            this.SW_BLE.Reset();
            this.SW_BLE.Start();
        }

        private async void BTN_BLE_Released(object sender, EventArgs e)
        {
            if (this.SW_BLE.ElapsedMilliseconds < 500)
            {
                // IsBLEConnecting blocks a second short press while a close or connect is still
                // awaited; a press during that time is ignored.
                if (this.IsBLEConnecting)
                    return;

                this.IsBLEConnecting = true;

                // A non-null status is taken as connected, so a short press disconnects. Clearing
                // status also stops UpdateView from drawing and stops the command handlers from
                // sending until a new status frame arrives.
                if (this.status != null)
                {
                    await BLE.Close();
                    this.status = null;

                    // ドロップ時の処理
                    EnableUpdate = false;
                    this.BTN_BLE.BackgroundColor = Color.FromRgb(0x22, 0x22, 0x22);
                }
                else
                {
                    // ドロップしてれば接続処理を開始
                    try
                    {
                        this.BTN_BLE.BackgroundColor = Color.Yellow;
                        // Connects to the last used device, then selects the service and the RX
                        // and TX characteristics by the UUIDs held in Q900Protocol. Polling is
                        // enabled only after all three succeed and the success alert has been
                        // dismissed.
                        if (await BLE.ConnectToLast())
                        {
                            await BLE.SetDefaultServiceByUUID(Q900Protocol.ble_service);
                            await BLE.SetRXTXByUUID(Q900Protocol.ble_rx, Q900Protocol.ble_tx);

                            this.BTN_BLE.BackgroundColor = Color.LightSkyBlue;
                            await DisplayAlert("BLE CONNECT", "SUCCESS", "OK");

                            // A successful connect turns split on, which makes TXT_B visible in
                            // UpdateView.
                            split = true;
                            EnableUpdate = true;
                        }
                        else
                        {
                            this.BTN_BLE.BackgroundColor = Color.FromRgb(0x22, 0x22, 0x22);
                            await DisplayAlert("BLE CONNECT", "FAILD", "Cancel");
                        }
                    }
                    catch(Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                        this.BTN_BLE.BackgroundColor = Color.FromRgb(0x22, 0x22, 0x22);
                        await DisplayAlert("BLE CONNECT", "FAILD", "Cancel");
                    }
                }

                // Cleared after the disconnect, success, failure and exception paths alike, so the
                // button accepts the next press.
                this.IsBLEConnecting = false;
            }
            else
            {
                // A long press opens BTModelSelect instead, and IsBLEConnecting does not block it.
                await this.Navigation.PushAsync(new BTModelSelect());
            }
        }

        private void BTN_SETTING_Pressed(object sender, EventArgs e)
        {
            this.SW_SETTING.Reset();
            this.SW_SETTING.Start();
        }

        private void BTN_SETTING_Released(object sender, EventArgs e)
        {
            // SETTING and the ABOUT short press only push a page, without awaiting it.
            if (this.SW_SETTING.ElapsedMilliseconds < 500)
            {
                this.Navigation.PushAsync(new SetPage());
            }
        }

        private void BTN_ABOUT_Pressed(object sender, EventArgs e)
        {
            this.SW_ABOUT.Reset();
            this.SW_ABOUT.Start();
        }

        private void BTN_ABOUT_Released(object sender, EventArgs e)
        {
            if (this.SW_ABOUT.ElapsedMilliseconds < 500)
            {
                this.Navigation.PushAsync(new AboutPage());
            }
            else
            {
                // A long press shows the raw bytes of the last status and EXT frames as hex pairs,
                // each led by a space, so bytes A5 A5 0C become " A5 A5 0C". One blank line
                // separates the two dumps.
                String s = "";
                if (this.status_log != null)
                {
                    foreach (byte b in this.status_log)
                    {
                        s = s + " " + b.ToString("X2");
                    }
                }
                s = s + "\n\n";
                if (this.ext_log != null)
                {
                    foreach (byte b in this.ext_log)
                    {
                        s = s + " " + b.ToString("X2");
                    }
                }

                this.Navigation.PushAsync(new LogPage(s));
            }
        }

        // ------------------------------------------------------------
        // データラインのデータ受信
        // ------------------------------------------------------------
        private void BLE_OnRX(object sender, BLE_RXEventArgs e)
        {
            // Each chunk is appended first, and parsing waits until at least 8 bytes are held.
            buff.AddRange(e.buff);

            if (buff.Count < 8)
                return;

            // Past 200 bytes the buffer is emptied to start over. This is also what clears bytes
            // that begin with neither header, since the parser below never removes those.
            if (buff.Count > 200)
            {
                buff.Clear();
                return;
            }

            // A chunk of 8 or more bytes that starts with four 0xA5 begins a new frame, so any
            // partial data held before it is dropped and only this chunk is kept.
            if (e.buff.Length >= 8)
            {
                if (e.buff[0] == 0xA5 && e.buff[1] == 0xA5 && e.buff[2] == 0xA5 && e.buff[3] == 0xA5)
                {
                    buff.Clear();
                    buff.AddRange(e.buff);
                }
            }

            // ---- メインルーチン --------------------------------------------------------------------
            try
            {
                if (buff[0] == 0xA5 && buff[1] == 0xA5 && buff[2] == 0xA5 && buff[3] == 0xA5)
                {
                    // buff[4] is the length that follows the 5-byte lead-in, so the whole frame is
                    // 5 + buff[4] bytes. For example, buff[4] = 10 means 15 bytes at indices 0 to
                    // 14, and parsing waits until all of them are held.
                    if (buff.Count < 5 + buff[4])
                        return;

                    // If bytes follow the frame and the next one is neither 0xA5 nor 0x7E, no new
                    // frame starts there, so everything after the frame is dropped. A following
                    // header byte keeps the rest for a later call.
                    if (buff.Count > 5 + buff[4] && buff[5 + buff[4]] != 0xa5 && buff[5 + buff[4]] != 0x7e)
                    {
                        buff.RemoveRange(5 + buff[4], buff.Count - (5 + buff[4]));
                    }

                    // 受信したプロトコルのチェック
                    if (buff[5] != Q900Protocol.CMD_FREQ)
                    {
                        // Every frame except a frequency frame must pass CheckBuff, or the whole
                        // buffer is dropped; frequency frames are parsed without that check.
                        if (Q900Protocol.CheckBuff(buff.ToArray()) == false)
                        {
                            buff.Clear();
                            return;
                        }
                    }

                    // ステータス(ダウリンクはUARTデバッグポートのみ)
                    byte cmd = buff[5];
                    if (cmd == Q900Protocol.CMD_STATUS)
                    {
                        // status_log and ext_log keep the raw frames for the ABOUT long-press
                        // dump.
                        status_log = buff.ToArray();
                        // プロトコルをデータに変換
                        Q900ProtocolStatus s = Q900Protocol.STATUS_RES(buff.ToArray());
                        // A status is adopted only when it parses and its VFO A frequency is
                        // nonzero. An unparsed or zero-frequency frame leaves the previous status
                        // in place.
                        if (s != null)
                        {
                            if (s.VFOA_FREQ != 0)
                            {
                                this.status = s;
                            }
                        }
                        Console.WriteLine("STATUS_RES");
                    }

                    // 周波数
                    if (cmd == Q900Protocol.CMD_FREQ)
                    {
                        // Frequency frames only update an existing status, so they are ignored
                        // until a full status has arrived.
                        if (this.status != null)
                        {
                            // プロトコルをデータに変換
                            UInt32[] s = Q900Protocol.Freq_RES(buff.ToArray());
                            // Freq_RES returns VFO A then VFO B in its first two entries.
                            this.status.VFOA_FREQ = s[0];
                            this.status.VFOB_FREQ = s[1];
                            Console.WriteLine("FREQ_RES");
                        }
                    }

                    // EXT
                    if (cmd == Q900Protocol.CMD_EXT)
                    {
                        // ext is replaced by the parse of each EXT frame.
                        this.ext_log = buff.ToArray();
                        // プロトコルをデータに変換
                        this.ext = Q900Protocol.EXT_RES(buff.ToArray());
                        Console.WriteLine("EXT_RES");
                    }

                    // Only this one frame is removed; the bytes of a following frame stay in buff
                    // and are parsed when the next chunk arrives.
                    buff.RemoveRange(0, 5 + buff[4]);
                }
                else
                {
                    if (buff[0] == 0x7e && buff[1] == 0x7e && buff[2] == 0x7e && buff[3] == 0x7e)
                    {
                        // 7E-headed frames are spectrum rows whose size depends on the BLE
                        // service: 84 bytes (4 header plus 80 samples) for the ffe0 service, and
                        // 164 (4 plus 160) otherwise.
                        if (Q900Protocol.ble_service == "0000ffe0-0000-1000-8000-00805f9b34fb")
                        {
                            // SPE ALLのプロトコルのフィルタ
                            if (buff.Count < 84)
                                return;

                            // Same trailing-byte rule as for A5 frames, applied at the fixed
                            // 84-byte frame end.
                            if (buff.Count > 84 && buff[84] != 0xa5 && buff[84] != 0x7e)
                            {
                                buff.RemoveRange(84, buff.Count - 84);
                            }

                            // 古いデータをシフト
                            for (int i = 59; i > 0; i--)
                            {
                                // History rows 0 to 58 move down to rows 1 to 59, newest first,
                                // and row 59 drops off. A row is only overwritten when the row
                                // above it is set, so an unfilled history stays null past its last
                                // row.
                                if (this.fft[i - 1] != null)
                                {
                                    this.fft[i] = this.fft[i - 1];
                                }
                            }
                            // REMOVE HEADER
                            byte[] b = buff.GetRange(4, 80).ToArray();
                            // Each of the 80 samples is written twice, at z[2j] and z[2j+1], so
                            // the row is 160 values wide like a row from the other service;
                            // samples 3, 9 become 3, 3, 9, 9.
                            byte[] z = new byte[b.Length * 2];
                            for (int j = 0; j < 80; j++)
                            {
                                z[j * 2] = b[j];
                                z[j * 2 + 1] = b[j];
                            }
                            // バッファにセット
                            this.fft[0] = z;
                            buff.RemoveRange(0, 84);
                        }
                        else
                        {
                            if (buff.Count < 164)
                                return;

                            // Same trailing-byte rule at the 164-byte frame end.
                            if (buff.Count > 164 && buff[164] != 0xa5 && buff[164] != 0x7e)
                            {
                                buff.RemoveRange(164, buff.Count - 164);
                            }

                            // 古いデータをシフト
                            for (int i = 59; i > 0; i--)
                            {
                                if (this.fft[i - 1] != null)
                                {
                                    this.fft[i] = this.fft[i - 1];
                                }
                            }
                            // バッファにセット
                            this.fft[0] = buff.GetRange(4, 160).ToArray();
                            // Here the 160 bytes after the header become the row unchanged.
                            buff.RemoveRange(0, 164);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse error, such as an index past the bytes held, drops the whole buffer,
                // so parsing starts over with the next chunk.
                buff.Clear();
                Console.WriteLine(ex.ToString());
            }
        }

        // ------------------------------------------------------------
        // アニメーションタスクループ
        // ------------------------------------------------------------
        async Task AnimationLoop()
        {
            while(true)
            {
                // Redraws the readouts about every 33 ms, roughly 30 times a second, in addition
                // to the call in ActionLoop.
                await Task.Delay(33);
                this.UpdateView();
            }
        }

        // ------------------------------------------------------------
        // 描画の更新
        // ------------------------------------------------------------
        void UpdateView()
        {
            try
            {
                // Nothing is drawn until a status has been received. After a disconnect sets
                // status to null, the last readouts stay as they were.
                if (status != null)
                {
                    // 周波数
                    String f_a = this.status.VFOA_FREQ.ToString("N").Replace(',', '.');
                    String f_b = this.status.VFOB_FREQ.ToString("N").Replace(',', '.');
                    // ToString("N") gives group separators and two decimals in the current
                    // culture. Changing commas to dots and cutting at the last dot drops the
                    // decimals in either style: 7074000 gives "7,074,000.00" or "7.074.000,00",
                    // and both end as "7.074.000".
                    f_a = f_a.Substring(0, f_a.LastIndexOf('.'));
                    f_b = f_b.Substring(0, f_b.LastIndexOf('.'));

                    // The top readout always shows the active VFO, so on VFO B the two frequencies
                    // are swapped.
                    if (this.status.Channel == EChannel.VFO_A)
                    {
                        TXT_A.Text = f_a;
                        TXT_B.Text = f_b;
                    }
                    else
                    {
                        TXT_A.Text = f_b;
                        TXT_B.Text = f_a;
                    }

                    // S/PO
                    if ((ESPO_TYPE)this.status.SPO_TYPE == ESPO_TYPE.S)
                    {
                        TXT_SPO_TYPE.Text = "S";
                        TXT_SPO.Text = this.status.S_TABLE.ToString();
                    }
                    else
                    {
                        TXT_SPO_TYPE.Text = "PO";
                        TXT_SPO.Text = this.status.PO_TABLE.ToString();
                    }
                    // Single-digit values get a leading zero, so 5 shows as "05"; the SAA, RIT and
                    // XIT readouts use the same padding.
                    if (TXT_SPO.Text.Length == 1)
                        TXT_SPO.Text = "0" + TXT_SPO.Text;

                    // SWR
                    if ((ESAA_TYPE)this.status.SAA_TYPE == ESAA_TYPE.SWR)
                    {
                        TXT_SAA_TYPE.Text = "SWR";
                        TXT_SAA.Text = this.status.SWR.ToString();
                    }
                    else
                    if ((ESAA_TYPE)this.status.SAA_TYPE == ESAA_TYPE.AUD)
                    {
                        TXT_SAA_TYPE.Text = "AUD";
                        TXT_SAA.Text = this.status.AUD.ToString();
                    }
                    else
                    {
                        // Any SAA_TYPE other than SWR or AUD shows ALC.
                        TXT_SAA_TYPE.Text = "ALC";
                        TXT_SAA.Text = this.status.ALC.ToString();
                    }
                    if (TXT_SAA.Text.Length == 1)
                        TXT_SAA.Text = "0" + TXT_SAA.Text;

                    // VOL
                    TXT_VOL.Text = (this.status.Vol / 10.0).ToString() + "V";

                    // RF POWER
                    if (this.status.EN_HP == false)
                    {
                        TXT_POWER.Text = "L";
                        TXT_POWER.TextColor = Color.Green;
                    }
                    else
                    {
                        TXT_POWER.Text = "H";
                        TXT_POWER.TextColor = Color.Red;
                    }

                    // TX
                    if (this.status.EN_T == true)
                        TXT_TT.TextColor = Color.LightSkyBlue;
                    else
                        TXT_TT.TextColor = Color.Gray;

                    // TIME
                    TXT_TIME.Text = this.status.Time.ToShortTimeString();

                    // NR/NB
                    if(status.NRNB == ENRNB.NR)
                    {
                        // Highlighting follows the same three NR/NB states that the NR button
                        // moves between.
                        FRAME_NR.BorderColor = Color.LightSkyBlue;
                        FRAME_NB.BorderColor = Color.Gray;
                        TXT_NR.TextColor = Color.LightSkyBlue;
                        TXT_NB.TextColor = Color.Gray;
                    }
                    else
                    if (status.NRNB == ENRNB.NB)
                    {
                        FRAME_NR.BorderColor = Color.Gray;
                        FRAME_NB.BorderColor = Color.LightSkyBlue;
                        TXT_NR.TextColor = Color.Gray;
                        TXT_NB.TextColor = Color.LightSkyBlue;
                    }
                    else
                    {
                        FRAME_NR.BorderColor = Color.Gray;
                        FRAME_NB.BorderColor = Color.Gray;
                        TXT_NR.TextColor = Color.Gray;
                        TXT_NB.TextColor = Color.Gray;
                    }

                    // MODE
                    BTN_AM.BackgroundColor = Color.FromRgb(0x22, 0x22, 0x22);
                    // All eight mode buttons are first reset to dark gray, so only the active
                    // VFO's mode ends up green.
                    BTN_CWL.BackgroundColor = Color.FromRgb(0x22, 0x22, 0x22);
                    BTN_CWR.BackgroundColor = Color.FromRgb(0x22, 0x22, 0x22);
                    BTN_DIGI.BackgroundColor = Color.FromRgb(0x22, 0x22, 0x22);
                    BTN_LSB.BackgroundColor = Color.FromRgb(0x22, 0x22, 0x22);
                    BTN_NFM.BackgroundColor = Color.FromRgb(0x22, 0x22, 0x22);
                    BTN_USB.BackgroundColor = Color.FromRgb(0x22, 0x22, 0x22);
                    BTN_WFM.BackgroundColor = Color.FromRgb(0x22, 0x22, 0x22);
                    if (this.status.Channel == EChannel.VFO_A)
                    {
                        TXT_AB.Text = "V-A";
                        // currentMode is static, so the active VFO's mode is shared through
                        // RadioPage.currentMode. A mode outside these eight cases leaves
                        // currentMode at its previous value and every button gray.
                        switch (this.status.VFOA_MODE)
                        {
                            case EMODE.AM:
                                BTN_AM.BackgroundColor = Color.Green;
                                currentMode = EMODE.AM;
                                break;
                            case EMODE.CWL:
                                BTN_CWL.BackgroundColor = Color.Green;
                                currentMode = EMODE.CWL;
                                break;
                            case EMODE.CWR:
                                BTN_CWR.BackgroundColor = Color.Green;
                                currentMode = EMODE.CWR;
                                break;
                            case EMODE.DIGI:
                                BTN_DIGI.BackgroundColor = Color.Green;
                                currentMode = EMODE.DIGI;
                                break;
                            case EMODE.LSB:
                                BTN_LSB.BackgroundColor = Color.Green;
                                currentMode = EMODE.LSB;
                                break;
                            case EMODE.NFM:
                                BTN_NFM.BackgroundColor = Color.Green;
                                currentMode = EMODE.NFM;
                                break;
                            case EMODE.USB:
                                BTN_USB.BackgroundColor = Color.Green;
                                currentMode = EMODE.USB;
                                break;
                            case EMODE.WFM:
                                BTN_WFM.BackgroundColor = Color.Green;
                                currentMode = EMODE.WFM;
                                break;
                        }
                    }
                    else
                    {
                        TXT_AB.Text = "V-B";
                        switch (this.status.VFOB_MODE)
                        {
                            case EMODE.AM:
                                BTN_AM.BackgroundColor = Color.Green;
                                currentMode = EMODE.AM;
                                break;
                            case EMODE.CWL:
                                BTN_CWL.BackgroundColor = Color.Green;
                                currentMode = EMODE.CWL;
                                break;
                            case EMODE.CWR:
                                BTN_CWR.BackgroundColor = Color.Green;
                                currentMode = EMODE.CWR;
                                break;
                            case EMODE.DIGI:
                                BTN_DIGI.BackgroundColor = Color.Green;
                                currentMode = EMODE.DIGI;
                                break;
                            case EMODE.LSB:
                                BTN_LSB.BackgroundColor = Color.Green;
                                currentMode = EMODE.LSB;
                                break;
                            case EMODE.NFM:
                                BTN_NFM.BackgroundColor = Color.Green;
                                currentMode = EMODE.NFM;
                                break;
                            case EMODE.USB:
                                BTN_USB.BackgroundColor = Color.Green;
                                currentMode = EMODE.USB;
                                break;
                            case EMODE.WFM:
                                BTN_WFM.BackgroundColor = Color.Green;
                                currentMode = EMODE.WFM;
                                break;
                        }
                    }

                    // RIT/XST
                    TXT_RIT_VALUE.Text = this.status.RIT.ToString();
                    if (TXT_RIT_VALUE.Text.Length == 1)
                        TXT_RIT_VALUE.Text = "0" + TXT_RIT_VALUE.Text;
                    TXT_XIT_VALUE.Text = this.status.XIT.ToString();
                    if (TXT_XIT_VALUE.Text.Length == 1)
                        TXT_XIT_VALUE.Text = "0" + TXT_XIT_VALUE.Text;

                    // MODE/(BW)
                    if (status.Channel == EChannel.VFO_A)
                    {
                        // TXT_MODE shows the EMODE member name of the active VFO's mode, such as
                        // USB.
                        TXT_MODE.Text = this.status.VFOA_MODE.ToString();
                    }
                    else
                    {
                        TXT_MODE.Text = this.status.VFOB_MODE.ToString();
                    }


                    // A SpecBW outside these six cases keeps the previous bandwidth text.
                    switch (this.status.SpecBW)
                    {
                        case ESPECBW.K1_5:
                            TXT_BW.Text = "1.5k";
                            break;
                        case ESPECBW.K3:
                            TXT_BW.Text = "3k";
                            break;
                        case ESPECBW.K6:
                            TXT_BW.Text = "6k";
                            break;
                        case ESPECBW.K12:
                            TXT_BW.Text = "12k";
                            break;
                        case ESPECBW.K24:
                            TXT_BW.Text = "24k";
                            break;
                        case ESPECBW.K48:
                            TXT_BW.Text = "48k";
                            break;
                    }

                    // フィルター
                    String fil = Q900Protocol.Filters[this.status.FilterBW - 1];
                    // FilterBW counts from 1, so FilterBW 1 shows Filters[0]. A FilterBW of 0
                    // throws while fil is read, and the catch skips the split update below for
                    // that pass.
                    TXT_FILTER.Text = "[" + fil + "]";

                    // SPLIT
                    if (split == true)
                    {
                        // Split only controls whether the second frequency line is visible; TXT_B
                        // is still written while it is hidden.
                        this.TXT_B.Opacity = 1.0;
                    }
                    else
                    {
                        this.TXT_B.Opacity = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // A drawing error is only printed. Fields set before the error keep their new
                // values, and the rest keep their previous ones until the next call.
                Console.WriteLine("DRAW INFO ERROR");
                Console.WriteLine(ex.ToString());
            }
        }
    }
}
