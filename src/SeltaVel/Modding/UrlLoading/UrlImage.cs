// Stand-in for downloads: an image from a web address; nothing is downloaded, a blank placeholder named after the address arrives at once.
using System;
using UnityEngine;

namespace SeltaVel.Modding.UrlLoading
{
	public class UrlImage
	{
		public Action<Texture> fnOnDownload;

		public Texture2D Asset { get; private set; }

		public void SetUrl(string url)
		{
			Asset = new Texture2D(1, 1) {name = url};
			fnOnDownload?.Invoke(Asset);
		}
	}
}
