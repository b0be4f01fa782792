/*
 * Checks five slides: each offer1.png to offer5.png image must be compiled into
 * CustomBA.g.resources, and each ProgressMoreBtnUrl1 to 5 string must parse as an absolute URI.
 */
using System;
using System.Collections;
using System.Linq;
using System.Resources;
using Xunit;

namespace CustomBA.Tests
{
    public class SlidesResourcesTests
    {
        [Fact]
        public void EachSlideImageIsCompiledInAndHasItsLink()
        {
            var assembly = typeof(CustomBootstrapperApplication).Assembly;
            string[] keys;
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("CustomBA.g.resources")))
            {
                keys = reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToArray();
            }

            var strings = new ResourceManager("CustomBA.Properties.Resources", assembly);
            for (int i = 1; i <= 5; i++)
            {
                Assert.Contains("images/slides/offer" + i + ".png", keys);
                // new Uri throws on a missing or relative string, which fails the test; the scheme
                // check then passes both http and https.
                Uri link = new Uri(strings.GetString("ProgressMoreBtnUrl" + i));
                Assert.StartsWith("http", link.Scheme);
            }
        }
    }
}
