/*
 * Loads the FMOD sound banks for the current voice language: first the master strings bank, then
 * one bank per SoundType listed in SoundTypeData.xml. The names of loaded banks are kept so
 * UnloadBank can release them later. LoadBank always calls UnloadBank first, and sets the init
 * flag only after FMOD has finished loading. If the strings asset is missing, the method returns
 * early and the flag stays false.
 */
using System.Collections.Generic;
using System.Xml;
using FMODUnity;
using UnityEngine;

    public sealed class AcSoundCore {
        /// <summary>
        /// Taken from the loaded asset's name, not from the requested bank name, since that is the
        /// name FMOD is later asked to unload.
        /// </summary>
        private string                  _loadStringBank;
        /// <summary>
        /// Holds only the banks whose assets were found; UnloadBank empties it after unloading each
        /// one.
        /// </summary>
        private List<string>            _loadBankList   = new List<string>();

        private bool isInit;

        /// <summary>
        /// False after UnloadBank and after a LoadBank that stopped early; true only once every
        /// bank load has been waited on.
        /// </summary>
        public bool p_isInit {
            get {
                return this.isInit;
            }
        }

        public AcSoundCore() {
            RuntimeUtils.EnforceLibraryOrder();
        }

        public void LoadBank() {
            // Unloading first means a second call replaces the banks of the previous call instead
            // of adding to them.
            this.UnloadBank();

            // For a voice language value X the name is "BlackSurvival_Sound_X_Master"; the
            // per-type banks below use the same prefix.
            string bankName = string.Format("BlackSurvival_Sound_{0}_Master", LocalizationDB.voiceLanguage.ToString());
            TextAsset stringsBytes = AcSingleton<AcResourceManager>.Instance.LoadSoundString(bankName);
            if (stringsBytes == null) {
                AcLogger.LogError("[SoundLoader.LoadBank] stringsBytes is null || voice language = {0}", LocalizationDB.voiceLanguage.ToString());
                return;
            }

            this._loadStringBank = stringsBytes.name;
            // An already-loaded strings bank is not loaded again, but its name is still kept, so
            // UnloadBank will release it.
            if (false == RuntimeManager.IsLoaded(this._loadStringBank)) {
                AcLogger.DebugColor(string.Format("[SoundLoader.LoadBank] name = {0} || sound stringsBytes length = {1}", stringsBytes.name, stringsBytes.bytes.Length), UnityEngine.Color.green);
                RuntimeManager.LoadBank(stringsBytes, false);
            }
            else {
                AcLogger.DebugColor(string.Format("[SoundLoader.LoadBank] already loaded || name = {0} / sound stringsBytes length = {1}", stringsBytes.name, stringsBytes.bytes.Length), UnityEngine.Color.green);
            }

            List<string> banks = new List<string>();
            AcXml xml = new AcXml();
            // Each child element with a SoundType attribute adds one bank name, and children
            // without one are skipped. If the XML fails to load, no per-type banks are loaded.
            if (xml.Load("SoundTypeData.xml", true) == true) {
                XmlNodeList nodeList = xml.GetRootChild("SoundTypeData").p_xmlElement.ChildNodes;
                for (int i = 0; i < nodeList.Count; i++) {
                    AcXmlNode child = new AcXmlNode(nodeList.Item(i) as XmlElement);
                    string soundType = string.Empty;
                    if (child.GetAttr("SoundType", ref soundType) == true) {
                        banks.Add(string.Format("BlackSurvival_Sound_{0}_{1}", LocalizationDB.voiceLanguage.ToString(), soundType));
                    }
                }
            }

            foreach (string bank in banks) {
                TextAsset soundAsset = AcSingleton<AcResourceManager>.Instance.LoadBank(bank);
                if (soundAsset != null) {
                    this._loadBankList.Add(soundAsset.name);
                    RuntimeManager.LoadBank(soundAsset, false);
                }
                else {
                    AcLogger.LogError("[SoundLoader.LoadBank] soundAsset is Null || " + bank + " load failed");
                }
            }

            // Blocks until FMOD's pending loads finish, so p_isInit never reports true while banks
            // are still loading.
            RuntimeManager.WaitForAllLoads();

            this.isInit = true;
        }

        public void UnloadBank() {
            this.isInit = false;

            if (false == string.IsNullOrEmpty(this._loadStringBank)) {
                RuntimeManager.UnloadBank(this._loadStringBank);
            }

            foreach (string bankName in this._loadBankList) {
                RuntimeManager.UnloadBank(bankName);
            }
            this._loadBankList.Clear();
        }
    }
