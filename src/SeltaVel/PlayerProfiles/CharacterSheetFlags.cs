/*
 * Stores the URLs of a player's large and small emblem images for JSON saving, and turns them into
 * textures through two UrlImage downloaders that are not serialised. Setting a URL starts a
 * download only when the value changes. After loading, PostLoadInitiate must be called to start
 * downloads for the restored URLs.
 */
using System;
using SeltaVel.Core.Help;
using SeltaVel.Modding.UrlLoading;
using Newtonsoft.Json;
using UnityEngine;

namespace SeltaVel.PlayerProfiles
{
    [Serializable]
    public class CharacterSheetFlags
    {
        [JsonIgnore] private readonly UrlImage _smallImage = new UrlImage();

        [JsonIgnore] private readonly UrlImage _largeImage = new UrlImage();

        public CharacterSheetFlags()
        {
            WebSourceLarge = "";
            WebSourceSmall = "";

            // Both downloaders share one callback, so OnDownloadFinish fires for either image
            // without saying which one finished.
            _smallImage.fnOnDownload = (_largeImage.fnOnDownload = DownloadFinished);
        }

        public string WebSourceLarge { get; set; }

        public string WebSourceSmall { get; set; }

        public bool UseOwnFlags { get; set; }

        [JsonIgnore] public Texture2D EmblemLarge => _largeImage.Asset;

        [JsonIgnore] public Texture2D EmblemSmall => _smallImage.Asset;

        public event Action OnDownloadFinish;

        public void SetWebSourceLarge(string str)
        {
            // The URL is compared after ShortenString(256), so repeating an over-long URL does not
            // restart the download.
            str = str.ShortenString(256);

            if (str != WebSourceLarge)
            {
                WebSourceLarge = str;

                _largeImage.SetUrl(str);
            }
        }

        public void SetWebSourceSmall(string str)
        {
            str = str.ShortenString(256);

            if (str != WebSourceSmall)
            {
                WebSourceSmall = str;

                _smallImage.SetUrl(str);
            }
        }

        public void PostLoadInitiate()
        {
            // Empty URLs are skipped, so no download is started for an unset emblem.
            if (WebSourceLarge != "")
                _largeImage.SetUrl(WebSourceLarge);

            if (WebSourceSmall != "")
                _smallImage.SetUrl(WebSourceSmall);
        }

        protected void DownloadFinished(Texture tex)
        {
            OnDownloadFinish?.Invoke();
        }
    }
}
