/*
 * Rotates promotional slides and their "more" links while the install runs. When it is constructed
 * it reads the assembly's compiled WPF resources and collects the keys under the slides image
 * folder. Each key is indexed by the text left after removing the folder, the "offer" prefix and
 * ".png", so "images/slides/offer2.png" becomes "2". Once ProgressAdvertStart is called, a
 * DispatcherTimer moves to the next slide number every five seconds. Each move raises
 * ProgressAdvertImage, whose getter loads that image, and looks up the link in the resource string
 * "ProgressMoreBtnUrl" followed by the number. Errors in every step are swallowed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using CustomBA.Misc;
using System.IO;
using System.Resources;

namespace CustomBA.ViewModels
{
    public class SlidesShowViewModel : NotificationObject
    {
        private const String resImgSlidesPath = @"Images/Slides/";
        private const String resImgSlidesFilePrefix = "offer";
        private const String resUrlSlidesPattern = "ProgressMoreBtnUrl";

        private const int slidesExpoTime = 5; // in seconds

        /// <summary>
        /// Maps each slide number, as a string, to its full resource path.
        /// </summary>
        private Dictionary<String, String> resImgSlidesNames; // list of slides numers from resource

        /// <summary>
        /// Starts at 0 and cycles from 1 to the number of slides found; the first update during
        /// initialisation sets it to 1.
        /// </summary>
        private int progressPresentationNo; // corresponding to resource element number
        private BitmapImage progressPresentationImg;
        private String progressPresentationUrl;

        private DispatcherTimer progressTimer;

        public SlidesShowViewModel()
        {
            ProgressAdvertInit();
        }

        /// <summary>
        /// Rebuilds the bitmap from the current slide number on each read; if that number has no
        /// entry, the swallowed exception leaves the previous image in place.
        /// </summary>
        public BitmapImage ProgressAdvertImage
        {
            get
            {
                ProgressAdvertCalcImage();
                
                return progressPresentationImg;
            }
        }

        public String ProgressAdvertUrl
        {
            get
            {
                return progressPresentationUrl;
            }
        }

        private void ProgressAdvertCalcImage()
        {
            try
            {
                progressPresentationImg = new BitmapImage(new Uri("pack://application:,,,/CustomBA;component/" + resImgSlidesNames[progressPresentationNo.ToString()]));
            }
            catch { }
        }

        private void ProgressAdvertCalcUrl()
        {
            try
            {
                progressPresentationUrl = Properties.Resources.ResourceManager.GetString(resUrlSlidesPattern + progressPresentationNo);
            }
            catch { }
        }

        public void ProgressAdvertUpdate()
        {
            try
            {
                // With three slides the sequence is 1, 2, 3, 1, so numbering is expected to run
                // without gaps from 1.
                if (progressPresentationNo < resImgSlidesNames.Count())
                {
                    progressPresentationNo++;
                }
                else
                {
                    progressPresentationNo = 1;
                }

                this.RaisePropertyChanged(() => ProgressAdvertImage);
                ProgressAdvertCalcUrl();
            }
            catch { }
        }

        private void ProgressAdvertInit()
        {
            try
            {
                // The resource keys inside .g.resources are lowercase, which is why the path and
                // prefix are lowercased before being compared and stripped below.
                Assembly a = Assembly.GetCallingAssembly();

                // find resource index file for the given language
                string rname = a.GetName().Name + ".g.resources";
                using (Stream s = a.GetManifestResourceStream(rname))
                using (ResourceReader r = new ResourceReader(s))
                {
                    // retrieve slides' images names
                    resImgSlidesNames =
                        (from key in r.Cast<DictionaryEntry>().Select(entry => (string)entry.Key)
                         where key.StartsWith(resImgSlidesPath.ToLower())
                         select key).ToDictionary(i => i.Replace(resImgSlidesPath.ToLower() + resImgSlidesFilePrefix.ToLower(), "").Replace(".png", ""));
                }
                ProgressAdvertUpdate();

                // start slides
                progressTimer = new DispatcherTimer();
                // The timer is only created and configured here; ProgressAdvertStart starts it
                // when the install or uninstall begins.
                progressTimer.Interval = TimeSpan.FromSeconds(slidesExpoTime); 
                progressTimer.Tick += delegate
                {
                    ProgressAdvertUpdate();
                };
            }
            catch { }
        }

        public void ProgressAdvertStart()
        {
            try
            {
                progressTimer.Start();
            }
            catch { }
        }

        /// <summary>
        /// Opens the link for the slide currently shown, as set by the last update.
        /// </summary>
        public void NavigateToMore()
        {
            Utils.NavigateToUrl(ProgressAdvertUrl);
        }
    }
}
