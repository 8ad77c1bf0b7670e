/*
 * Extension methods on AcE_TOURNAMENT_MODE that turn a tournament mode into its UI presentation:
 * local positions and sizes for a character texture and its shadow, a flip setting, background
 * colors, localized title and reward text, and entry ticket prices. The layout and color methods
 * are plain switch lookups. Any mode other than the four listed falls back to zero or white.
 * GetModePrize and GetNeedTicketCountForEnter read shared state from the AcTournamentManager
 * singleton, so its summary data must be loaded before they are called.
 */
using UnityEngine;

namespace BlackSurvival.Model
{
    public static class AcTournamentMode
    {
        /// <summary>
        /// Position of the character texture on the mode panel. Unknown modes get Vector3.zero,
        /// which puts the texture at its parent's origin instead of raising an error.
        /// </summary>
        public static Vector3 GetLocalPos_CharacterTexture(this AcE_TOURNAMENT_MODE mode)
        {
            switch (mode)
            {
                case AcE_TOURNAMENT_MODE.Tomas:
                    return new Vector3(172.2f, -110.4f, 0f);
                case AcE_TOURNAMENT_MODE.Nadja:
                    return new Vector3(129.2f, -106.8f, 0f);
                case AcE_TOURNAMENT_MODE.Mage:
                    return new Vector3(144.6f, -120.5f, 0f);
                case AcE_TOURNAMENT_MODE.Angelica:
                    return new Vector3(158.3f, -15.8f, 0f);
                default:
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// Shadow positions sit a few units off the matching character positions, e.g. Tomas at
        /// 178.6,-108.7 against 172.2,-110.4, so edit the two tables together.
        /// </summary>
        public static Vector3 GetLocalPos_CharacterShadowTexture(this AcE_TOURNAMENT_MODE mode)
        {
            switch (mode)
            {
                case AcE_TOURNAMENT_MODE.Tomas:
                    return new Vector3(178.6f, -108.7f, 0f);
                case AcE_TOURNAMENT_MODE.Nadja:
                    return new Vector3(140f, -116.4f, 0f);
                case AcE_TOURNAMENT_MODE.Mage:
                    return new Vector3(156.5f, -116.3f, 0f);
                case AcE_TOURNAMENT_MODE.Angelica:
                    return new Vector3(159.8f, -18.3f, 0f);
                default:
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// Lobby variant of the character position. These values differ from the mode panel ones,
        /// so each screen must call its own method.
        /// </summary>
        public static Vector3 GetLocalPos_CharacterTexture_ForLobby(this AcE_TOURNAMENT_MODE mode)
        {
            switch (mode)
            {
                case AcE_TOURNAMENT_MODE.Tomas:
                    return new Vector3(213.5f, -110.4f, 0f);
                case AcE_TOURNAMENT_MODE.Nadja:
                    return new Vector3(173.3f, -110.4f, 0f);
                case AcE_TOURNAMENT_MODE.Mage:
                    return new Vector3(202.5f, -110.4f, 0f);
                case AcE_TOURNAMENT_MODE.Angelica:
                    return new Vector3(191.7f, -8.2f, 0f);
                default:
                    return Vector3.zero;
            }
        }

        public static Vector3 GetLocalPos_CharacterShadowTextureForLobby(this AcE_TOURNAMENT_MODE mode)
        {
            switch (mode)
            {
                case AcE_TOURNAMENT_MODE.Tomas:
                    return new Vector3(223f, -110.4f, 0f);
                case AcE_TOURNAMENT_MODE.Nadja:
                    return new Vector3(184.5f, -110.4f, 0f);
                case AcE_TOURNAMENT_MODE.Mage:
                    return new Vector3(209f, -110.4f, 0f);
                case AcE_TOURNAMENT_MODE.Angelica:
                    return new Vector3(205.5f, -8.2f, 0f);
                default:
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// Only Angelica uses the smaller 170 by 187 widget. Every other mode, unknown ones
        /// included, gets 420 by 420.
        /// </summary>
        public static Vector2 GetWidgetSize_CharacterTexture(this AcE_TOURNAMENT_MODE mode)
        {
            if (mode != AcE_TOURNAMENT_MODE.Angelica)
            {
                return new Vector2(420f, 420f);
            }
            return new Vector2(170f, 187f);
        }

        /// <summary>
        /// Angelica's texture is mirrored horizontally, in step with its separate size and position
        /// entries. All other modes draw unflipped.
        /// </summary>
        public static UIBasicSprite.Flip GetFlip_CharacterTexture(this AcE_TOURNAMENT_MODE mode)
        {
            if (mode != AcE_TOURNAMENT_MODE.Angelica)
            {
                return UIBasicSprite.Flip.Nothing;
            }
            return UIBasicSprite.Flip.Horizontally;
        }

        /// <summary>
        /// Colors are stored as packed integers and converted by NGUIMath.HexToColor. Unlisted
        /// modes fall back to white.
        /// </summary>
        public static Color GetColorForModeBg(this AcE_TOURNAMENT_MODE mode)
        {
            switch (mode)
            {
                case AcE_TOURNAMENT_MODE.Tomas:
                    return NGUIMath.HexToColor(2104733056u);
                case AcE_TOURNAMENT_MODE.Nadja:
                    return NGUIMath.HexToColor(3281084237u);
                case AcE_TOURNAMENT_MODE.Mage:
                    return NGUIMath.HexToColor(4293775667u);
                case AcE_TOURNAMENT_MODE.Angelica:
                    return NGUIMath.HexToColor(2840248422u);
                default:
                    return Color.white;
            }
        }

        /// <summary>
        /// Button background colors. Nadja and Mage reuse the same values as GetColorForModeBg,
        /// while Tomas and Angelica use different ones.
        /// </summary>
        public static Color GetColorForModeBtnBg(this AcE_TOURNAMENT_MODE mode)
        {
            switch (mode)
            {
                case AcE_TOURNAMENT_MODE.Tomas:
                    return NGUIMath.HexToColor(1700629888u);
                case AcE_TOURNAMENT_MODE.Nadja:
                    return NGUIMath.HexToColor(3281084237u);
                case AcE_TOURNAMENT_MODE.Mage:
                    return NGUIMath.HexToColor(4293775667u);
                case AcE_TOURNAMENT_MODE.Angelica:
                    return NGUIMath.HexToColor(2437522534u);
                default:
                    return Color.white;
            }
        }

        public static string GetModeTitle(this AcE_TOURNAMENT_MODE mode)
        {
            // The key uses the mode's integer value padded to two digits, so a mode with value 3
            // looks up TOURNAMENT_MODE_03.
            return LocalizationDB.Dynamic($"TOURNAMENT_MODE_{(int)mode:00}");
        }

        public static string GetModeReward(this AcE_TOURNAMENT_MODE mode)
        {
            // Same two-digit key as GetModeTitle with a _1 suffix, e.g. TOURNAMENT_MODE_03_1 for
            // value 3.
            return LocalizationDB.Dynamic($"TOURNAMENT_MODE_{(int)mode:00}_1");
        }

        public static string GetModePrize(this AcE_TOURNAMENT_MODE mode)
        {
            // On weekends Tomas is free and the other modes use the _02 string. On other days
            // every mode, Tomas included, uses the _01 string. Both priced strings take their
            // count from GetNeedTicketCountForEnter.
            if (AcSingleton<AcTournamentManager>.Instance.IsWeekend())
            {
                if (mode == AcE_TOURNAMENT_MODE.Tomas)
                {
                    return LocalizationDB.Dynamic("TOURNAMENT_MODE_TICKET_FREE");
                }
                return LocalizationDB.StringFormat("TOURNAMENT_MODE_TICKET_02", mode.GetNeedTicketCountForEnter());
            }
            return LocalizationDB.StringFormat("TOURNAMENT_MODE_TICKET_01", mode.GetNeedTicketCountForEnter());
        }

        public static int GetNeedTicketCountForEnter(this AcE_TOURNAMENT_MODE mode)
        {
            // Looks up the summary's ticket map by the mode's integer value. Modes missing from
            // the map cost one ticket.
            if (AcSingleton<AcTournamentManager>.Instance.p_summary.typeTicketMap.ContainsKey((int)mode))
            {
                return AcSingleton<AcTournamentManager>.Instance.p_summary.typeTicketMap[(int)mode];
            }
            return 1;
        }
    }
}
