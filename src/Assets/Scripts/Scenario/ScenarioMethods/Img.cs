/*
 * Non-blocking command that shows an image in the pooled UITexture named by "id". The part of src
 * before "_" picks the texture source. "Screen" captures the screen, sets alpha and depth directly
 * and finishes at once. Other images are placed relative to a named target, sized, and faded in
 * from 0 to alpha "a" over ms. Release frees every pooled texture.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods
{
    class Img : ScenarioMethod
    {
        /// <summary>
        /// Capture component under the "ImgPool" child; each Img constructor sets its size to the
        /// screen size at that moment.
        /// </summary>
        ScreenCapture screenCapture;
        float endTime;
        Transform nadja1;
        Transform nadja2;
        Transform background;

        public override string GetID()
        {
            return "img";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }
        public Img()
        {
            screenCapture = MonoBehaviourInstance<ScenarioManager>.Instance.transform.FindComponent<ScreenCapture>("ImgPool");
            screenCapture.width = Screen.width;
            screenCapture.height = Screen.height;
        }

        public override void Start(JobContext context)
        {
            // Texture from the pool by id; ImgAlpha, ImgColor, ImgMove and ImgRotate reach the
            // same texture through the same id.
            UITexture uITexture = MonoBehaviourInstance<UITexturePool>.inst.GetTexture(context.GetValue("id"));

            bool isLogo = false;
            // A src with no underscore gives one part and skips the category switch, so only
            // placement, size and fade apply to the texture already set.
            string[] starr = context.GetValue("src").Split('_');

            if (starr.Length >= 2)
            {
                string category = starr[0];
                switch (category)
                {
                    case "CharFull":
                        // PadLeft supplies the zeros, because the numeric format specifier has no
                        // effect on a string argument. For example, src "CharFull_12" loads
                        // "CharFull_00012".
                        uITexture.mainTexture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D(string.Format("CharFull_{0:00000}", starr[1].PadLeft(5, '0')), true);
                        uITexture.material = null;
                        break;
                    case "MobFull":
                        // Padded to three digits; for example, "MobFull_7" loads "MobFull_007".
                        uITexture.mainTexture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D(string.Format("MobFull_{0:000}", starr[1].PadLeft(3, '0')), true);
                        uITexture.material = null;
                        break;
                    case "Background":
                        // The second part is used unchanged as the texture name.
                        uITexture.mainTexture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D(starr[1], true);
                        uITexture.material = null;
                        break;
                    case "Scenario":
                        // Uses the third part, so src needs at least three parts. For example,
                        // "Scenario_A_15" loads "Scenario_Cut_0015".
                        uITexture.mainTexture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D(string.Format("Scenario_Cut_{0:0000}", starr[2].PadLeft(4, '0')), true);
                        uITexture.material = null;
                        break;
                    case "Resource":
                        // The "Resource_" prefix is added back to the second part, and the loaded
                        // texture is cast to Texture2D.
                        uITexture.mainTexture = (Texture2D)AcSingleton<AcResourceManager>.Instance.LoadTexture("Resource_" + starr[1], true);
                        uITexture.material = null;
                        break;
                    case "ResourceMat":
                        // The second part is used as the name with no prefix.
                        uITexture.mainTexture = (Texture2D)AcSingleton<AcResourceManager>.Instance.LoadTexture(starr[1], true);
                        uITexture.material = null;
                        break;
                    case "Logo":
                        {
                            // The logo name is built from the supported language. Only
                            // ChineseSimplified sets isLogo, which later replaces the width/height
                            // sizing with MakePixelPerfect.
                            var lang = LocalizationDB.language.GetSupportedLogo();

                            string name = string.Format("BlackSurvival_Logo_{0}", lang.ToString());
                            uITexture.mainTexture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D(name, true);
                            if (lang == SupportLanguage.ChineseSimplified)
                                isLogo = true;

                            uITexture.material = null;
                        }
                        break;
                    // Screen sets alpha and colour without a fade, sets endTime to now so the job
                    // finishes on the first Update, and returns before the normal placement. A
                    // category not listed here falls through with the texture unchanged.
                    case "Screen":
                        screenCapture.Capture(uITexture);
                        uITexture.alpha = context.GetValue<float>("a");
                        uITexture.depth = context.GetValue<int>("z");
                        uITexture.color = new Color(1, 1, 1, uITexture.alpha);
                        Vector3 position = MonoBehaviourInstance<ScenarioManager>.Instance.GetTargetPosition(context.GetValue("target"), true);
                        // y is subtracted, so a positive y moves down. For example, target (100,
                        // 50) with x=10 and y=20 gives (110, 30).
                        uITexture.transform.localPosition = new Vector3(position.x + context.GetValue<float>("x"), position.y - context.GetValue<float>("y"));

                        endTime = Time.time;
                        return;
                }
            }

            //appear img
            Vector3 pos = MonoBehaviourInstance<ScenarioManager>.Instance.GetTargetPosition(context.GetValue("target"), true);
            uITexture.transform.localPosition = new Vector3(pos.x + context.GetValue<float>("x"), pos.y - context.GetValue<float>("y"));
            uITexture.depth = context.GetValue<int>("z");

            if (!isLogo)
            {
                // With absolute="true", width and height are pixel sizes.
                if (context.GetValue("absolute") == "true")
                {
                    int newWidth = context.GetValue<int>("width");
                    int newHeight = context.GetValue<int>("height");
                    uITexture.SetDimensions(newWidth, newHeight);
                }
                else if (uITexture.mainTexture != null)
                {
                    // Otherwise they are percentages of the texture size, using integer division.
                    // For example, a 512×256 texture with width=50 and height=100 becomes 256×256.
                    // Without a main texture, the size is left unchanged.
                    int newWidth = uITexture.mainTexture.width * context.GetValue<int>("width") / 100;
                    int newHeight = uITexture.mainTexture.height * context.GetValue<int>("height") / 100;
                    uITexture.SetDimensions(newWidth, newHeight);
                }
            }
            else
            {
                uITexture.MakePixelPerfect();
            }

            // The image starts invisible, and Play_Alpha then fades it to "a" over the duration.
            uITexture.alpha = 0;

            //Alpha
            float seconds = context.GetValue<float>("ms") * 0.001f;
            uITexture.color = new Color(1, 1, 1, 0);
            EffectControl.Play_Alpha(uITexture.gameObject, seconds, context.GetValue<float>("a"));


            // The job finishes when the fade duration has passed.
            endTime = Time.time + seconds;
        }

        public override bool Update(JobContext context)
        {
            if (endTime <= Time.time)
            {
                return true;
            }
            return false;
        }

        public override void Release()
        {
            // Releases every pooled texture, not only the one this job used.
            MonoBehaviourInstance<UITexturePool>.inst.ReleaseAllTexture();
        }
    }
}
