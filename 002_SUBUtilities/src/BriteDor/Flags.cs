/*
 * Loads a fixed table of flag pictures from resources embedded in the running assembly, pairs each
 * with a two-letter code and a country name, and serves them by lookup or as a keyed ImageList.
 * The constructor fills the private list once through loadFlags, which decodes each GIF and hands
 * a FlagImage to addFlags; getFlag and getFlagList only read that list afterwards. getFlag scans
 * the list in insertion order and compares the request against both the code and the name without
 * regard to case. On a miss it draws a fresh white placeholder sized like the first stored flag,
 * while a match hands back the stored Image object itself.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BriteDor
{
    /// <summary>
    /// This class is used to retrieve embedded flag images
    /// </summary>
    public class Flags
    {
        /// <summary>
        /// Value type holding one flag entry. Because it is a struct, adding it to the list stores
        /// a copy of its three fields, so reassigning the local variable in loadFlags after
        /// addFlags never changes an entry already stored. The Image inside is still a reference,
        /// so the picture object is the same one in the list, in every getFlag result and in every
        /// ImageList built by getFlagList.
        /// </summary>
        private struct FlagImage 
        { 
            /// <summary>
            /// Decoded picture for the entry. getFlag returns this very object on a match, so
            /// disposing a returned flag also affects the list and later lookups. The first entry's
            /// width and height also size the placeholder drawn on a miss.
            /// </summary>
            public Image flag;
            /// <summary>
            /// Short code tried first in getFlag and placed before the dash in getFlagList keys. It
            /// is lowercased but not trimmed or otherwise cleaned, so ".us" or " us" do not equal
            /// "US". In loadFlags the code is set to the same letters as the resource name read
            /// just above it.
            /// </summary>
            public string TLD;
            /// <summary>
            /// Display name compared whole and only case-insensitively, so spelling, spacing,
            /// punctuation and word order must all agree with the stored text for a name lookup to
            /// succeed.
            /// </summary>
            public string Country;
        }

        /// <summary>
        /// Entries in the order loadFlags added them, which is alphabetical by code. That order
        /// decides which entry a lookup meets first, the image index order in getFlagList, and
        /// which element sets the placeholder size. loadFlags assigns this before the first entry
        /// is added, so the null check in addFlags passes for each add.
        /// </summary>
        private List<FlagImage> _flags;

        /// <summary>
        /// Constructor to initialize flag class
        /// </summary>
	    public Flags()
        {
            //Load flags
            this.loadFlags();
        }

        /// <summary>
        /// Gets a flag by name or TLD extention
        /// </summary>
        /// <param name="name">Name or TLD extention for country</param>
        public Image getFlag(string name) 
        { 
            // The result comes from a linear scan of _flags: the first entry whose code or name
            // equals the request, ignoring case, wins, and its stored Image is returned unchanged.
            // For example, "us", "US" and "united states of america" all return the US entry's
            // picture. A null name throws on the first ToLower call inside the loop. With no
            // match, a new white bitmap the size of the first entry is drawn and returned instead.
            // These two dimensions and the drawing objects are used only on that fallback path.
            int imgWidth, imgHeight;
            Bitmap flagBmp;
            // Assigned by the using statement below, which disposes the Graphics as soon as
            // drawing ends while leaving the bitmap it drew on intact for return.
            Graphics g;

            // See if the _flags library is Initilized
            if (_flags != null)
            {
                // Search the flag list to see if the country exists in it.
                foreach (FlagImage fi in _flags)
                {
                    // Compare TLD and Country values
                    if (name.ToLower() == fi.TLD.ToLower() || name.ToLower() == fi.Country.ToLower())
                    {
                        //Return the image in the list
                        return fi.flag;
                    }
                }

                // Didnt find the image so create a blank image
                imgWidth = _flags[0].flag.Width;
                // Placeholder dimensions come from element 0, which is the AD entry because
                // loadFlags adds it first. The blank therefore matches that one flag's size; if
                // other flag images differ in size, the placeholder still follows only the first.
                imgHeight = _flags[0].flag.Height;
                // A new Bitmap on each miss, handed to the caller and not stored in the list, so
                // two misses give two separate objects. It starts with all pixels transparent
                // until the fill below covers them.
                flagBmp = new Bitmap(imgWidth, imgHeight);
                // The Graphics, brush and pen are disposed when the block ends. The bitmap is not
                // disposed because it is the return value and must stay usable after drawing.
                using (g = Graphics.FromImage(flagBmp))
                using (SolidBrush brush = new SolidBrush(System.Drawing.Color.White))
                using (Pen pen = new Pen(System.Drawing.Color.Black))
                {
                    // Paints the whole surface white, replacing the transparent start, so the
                    // placeholder shows as a blank card rather than an empty area.
                    g.FillRectangle(brush, 0, 0, imgWidth, imgHeight);
                    // A one-pixel outline of width w and height h covers w+1 by h+1 pixels. With
                    // width-2 and height-1 it spans columns 0 to width-2 and rows 0 to height-1.
                    // Example: for a 20x13 bitmap, the border runs over columns 0-18 and rows
                    // 0-12. Column 19 stays white on the right, while the bottom line sits on the
                    // last row.
                    g.DrawRectangle(pen, 0, 0, imgWidth - 2, imgHeight - 1);
                }

                //return a blank flag image because the image was not found
                return flagBmp;
            }

            // Reached only when _flags is null. In that case the caller receives null instead of a
            // drawn placeholder, so callers that can meet an unbuilt list have to test for it.
            return null;
        }

        /// <summary>
        /// Gets a flag list
        /// </summary>
        public ImageList getFlagList()
        {
            // A new ImageList is built on each call and belongs to the caller. No image size or
            // colour depth is set, so it keeps its defaults, and the flags are shown at its
            // default image size. The method relies on the constructor having filled _flags
            // through loadFlags before any caller can reach it.
            ImageList il = new ImageList();

            // Walks the entries in insertion order, so image index i in the result is entry i of
            // _flags. Index 0 is the AD entry, the same one that sizes getFlag's placeholder; the
            // third block, AF, lands at index 2.
            foreach (FlagImage fi in _flags)
            {
                // The key is code, space, dash, space, name, for example "US - United States of
                // America". A control can then pick an image either by this key or by its index.
                // The name text is copied into the key as stored, including ampersands,
                // apostrophes and parentheses.
                il.Images.Add(fi.TLD + " - " + fi.Country, fi.flag);
            }
            
            // Returned as is. Since every call builds a fresh list, two calls give two independent
            // ImageList objects that share no collection with each other or with _flags.
            return il;
        }

        /// <summary>
        /// loads all resource flag images into a list
        /// </summary>
        private void loadFlags()
	    {
            // Creates the list before the first entry so addFlags accepts each add. Every flag
            // below is decoded here, during construction, rather than when first requested. Each
            // Flags instance therefore holds its own full set of decoded images from the moment
            // the constructor returns.
            _flags = new List<FlagImage>();

            // Resources are read from the assembly that contains this code. The flag GIFs have to
            // be embedded in that same assembly, not in whichever assembly creates a Flags object.
            Assembly ma = Assembly.GetExecutingAssembly();

            // Prefix of each resource name; each block below appends a dot, its code and ".gif".
            // Manifest resource names are matched exactly, including case, so the joined string
            // must equal the embedded name character for character.
            string imgBaseLocation = @"BriteDor.Image.Flags";
            string fileLocation;

            // Each stream goes straight to Image.FromStream and is not closed here. A GDI+ Image
            // created from a stream relies on that stream staying open for as long as the image is
            // used, and leaving the streams open keeps to that rule for the stored flags.
            Stream fileStream;

            // Reused for each entry. Because FlagImage is a struct, addFlags receives a copy, and
            // the new FlagImage() at the top of each block resets all three fields before the next
            // entry is filled.
            FlagImage fi;

            // The blocks run in alphabetical order of code, and this first one becomes element 0
            // of the list. Its picture therefore sets the placeholder size in getFlag and takes
            // index 0 in getFlagList.
            fileLocation = imgBaseLocation + ".AD.gif";
            // GetManifestResourceStream returns null when no resource has the requested name.
            // Nothing checks the stream before it is decoded, so construction depends on each name
            // built here being present in the assembly.
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            // Decodes the GIF into an Image kept for the life of this object. Data that is not a
            // readable image makes this call throw, which aborts the constructor, so no Flags
            // instance is produced and the partly filled list is discarded with it.
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AD";
            // Both this name and the code are lowercased before comparison, so "ANDORRA",
            // "andorra", "Ad" and "ad" all return this picture.
            fi.Country = "Andorra";
            // addFlags appends at the end, so list order follows the order of these blocks. To add
            // a flag, copy a block and change the resource suffix, code and name. Where the block
            // is placed decides the new entry's index in getFlagList and when getFlag reaches it
            // during a scan.
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AE";
            // Multi-word names are compared whole, including inner spaces. "united arab emirates"
            // finds this entry, but a trailing space or a shortened form does not, because getFlag
            // never trims or abbreviates the request.
            fi.Country = "United Arab Emirates";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AF.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AF";
            fi.Country = "Afghanistan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AG";
            // The ampersand is part of the stored name. "antigua & barbuda" returns this flag,
            // while "Antigua and Barbuda" finds nothing and receives the blank placeholder.
            fi.Country = "Antigua & Barbuda";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AI";
            fi.Country = "Anguilla";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AL.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AL";
            fi.Country = "Albania";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AM";
            fi.Country = "Armenia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AN";
            // This name contains "Netherlands", but getFlag tests equality, not containment or
            // prefix. A request of "netherlands" returns only the NL entry further down; this
            // entry is reached only by "an" or by its full stored name.
            fi.Country = "Netherlands Antilles";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AO";
            fi.Country = "Angola";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AP.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AP";
            fi.Country = "Azores";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AR";
            // Any case mix of the code, such as "Ar" or "aR", matches here, because the request
            // and the stored code are both lowercased before the == test.
            fi.Country = "Argentina";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AS.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AS";
            // "American Samoa" and the later WS entry "Samoa" share a word, yet "samoa" resolves
            // to WS alone, since the whole lowercased request must equal the whole stored name.
            fi.Country = "American Samoa";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AT.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AT";
            fi.Country = "Austria";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AU.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AU";
            fi.Country = "Australia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AW.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AW";
            fi.Country = "Aruba";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".AZ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "AZ";
            fi.Country = "Azerbaijan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BA";
            // In getFlagList this entry's key reads "BA - Bosnia & Herzegovina". Keys are plain
            // strings, so the ampersand and spaces pass into them unchanged.
            fi.Country = "Bosnia & Herzegovina";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BB.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BB";
            fi.Country = "Barbados";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BD.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BD";
            fi.Country = "Bangladesh";
            this.addFlags(fi);

            // Each block builds its own resource name from the shared prefix, here
            // "BriteDor.Image.Flags.BE.gif". If the embedded file is renamed without changing this
            // suffix, the stream lookup on the next line comes back null.
            fileLocation = imgBaseLocation + ".BE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BE";
            fi.Country = "Belgium";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BF.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BF";
            fi.Country = "Burkina Faso";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BG";
            fi.Country = "Bulgaria";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BH.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BH";
            fi.Country = "Bahrain";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BI";
            fi.Country = "Burundi";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BJ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BJ";
            fi.Country = "Benin";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BL.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BL";
            fi.Country = "Bonaire";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BM";
            fi.Country = "Bermuda";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BN";
            fi.Country = "Brunei";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BO";
            fi.Country = "Bolivia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            // Inside one entry the code is compared before the name, and || stops at the first
            // true test. For "br" the code comparison succeeds, and the name is never lowercased
            // or compared.
            fi.TLD = "BR";
            fi.Country = "Brazil";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BS.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BS";
            fi.Country = "Bahamas";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BT.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BT";
            fi.Country = "Bhutan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BW.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BW";
            fi.Country = "Botswana";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BY.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BY";
            fi.Country = "Belarus";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".BZ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "BZ";
            fi.Country = "Belize";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CA";
            fi.Country = "Canada";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CB.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CB";
            // The name is stored in plain letters without a cedilla. A request spelled with the
            // accented letter lowercases to a different character and does not match; only the
            // plain spelling or "cb" returns this flag.
            fi.Country = "Curacao";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CC.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CC";
            // The name is stored in singular form, so "cocos islands" does not match; only "cocos
            // island" or "cc" returns this flag.
            fi.Country = "Cocos Island";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CD.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CD";
            // A request of "congo" returns only the CG entry that follows. This one needs the
            // exact stored wording, with no comma and no "of the".
            fi.Country = "Congo Democratic Republic";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CF.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CF";
            fi.Country = "Central African Republic";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CG";
            fi.Country = "Congo";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CH.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CH";
            // Code and name are two independent keys that need not share letters. Both "ch" and
            // "switzerland" reach this entry through the same loop.
            fi.Country = "Switzerland";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CI";
            // The apostrophe is part of the stored name. "cote d'ivoire" matches because ToLower
            // turns the capital D into d, but a request written with a curly apostrophe or an
            // accented o compares unequal.
            fi.Country = "Cote D'Ivoire";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CK.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CK";
            fi.Country = "Cook Islands";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CL.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CL";
            fi.Country = "Chile";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CM";
            fi.Country = "Cameroon";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CN";
            fi.Country = "China";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CO";
            fi.Country = "Colombia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CR";
            fi.Country = "Costa Rica";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CS.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CS";
            // Both halves and the ampersand must be present. "serbia" alone matches no entry and
            // falls through to the placeholder.
            fi.Country = "Serbia & Montenegro";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CU.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CU";
            fi.Country = "Cuba";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CV.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CV";
            fi.Country = "Cape Verde";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CX.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CX";
            fi.Country = "Christmas Island";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CY.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CY";
            fi.Country = "Cyprus";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".CZ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "CZ";
            fi.Country = "Czech Republic";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".DE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "DE";
            fi.Country = "Germany";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".DJ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "DJ";
            fi.Country = "Djibouti";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".DK.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "DK";
            fi.Country = "Denmark";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".DM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "DM";
            // "dominica" returns this entry and "dominican republic" the DO entry next to it. The
            // shorter name is not treated as a prefix of the longer one, because comparison is
            // full equality.
            fi.Country = "Dominica";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".DO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "DO";
            fi.Country = "Dominican Republic";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".DZ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            // The list is ordered by code, not by name, so Algeria sits among the D codes.
            // getFlagList indexes shown in a control therefore follow code order rather than the
            // alphabetical order of country names.
            fi.TLD = "DZ";
            fi.Country = "Algeria";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".EC.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "EC";
            fi.Country = "Ecuador";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".EE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "EE";
            fi.Country = "Estonia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".EG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "EG";
            fi.Country = "Egypt";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".EH.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "EH";
            fi.Country = "Western Sahara";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".ER.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "ER";
            fi.Country = "Eritrea";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".ES.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "ES";
            fi.Country = "Spain";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".ET.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "ET";
            fi.Country = "Ethiopia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".FI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "FI";
            fi.Country = "Finland";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".FJ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "FJ";
            fi.Country = "Fiji";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".FK.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "FK";
            fi.Country = "Falkland Islands";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".FM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "FM";
            fi.Country = "Micronesia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".FO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "FO";
            fi.Country = "Faroe Islands";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".FR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "FR";
            fi.Country = "France";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GA";
            fi.Country = "Gabon";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GB.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GB";
            // Stored as "Great Britain". "gb" or "great britain" returns this flag, while "united
            // kingdom" or "uk" matches no entry and receives the placeholder.
            fi.Country = "Great Britain";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GD.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GD";
            fi.Country = "Grenada";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GE";
            fi.Country = "Georgia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GF.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GF";
            fi.Country = "French Guiana";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GH.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GH";
            fi.Country = "Ghana";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GI";
            fi.Country = "Gibraltar";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GL.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GL";
            fi.Country = "Greenland";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GM";
            fi.Country = "Gambia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GN";
            // "guinea" returns exactly this entry, even though the GQ, GW and PG names also
            // contain that word, because only whole-string equality counts.
            fi.Country = "Guinea";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GP.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GP";
            fi.Country = "Guadeloupe";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GQ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GQ";
            fi.Country = "Equatorial Guinea";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GR";
            fi.Country = "Greece";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GT.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GT";
            fi.Country = "Guatemala";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GU.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GU";
            fi.Country = "Guam";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GW.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GW";
            // Stored with a space and no hyphen, so "guinea bissau" matches while "guinea-bissau"
            // does not.
            fi.Country = "Guinea Bissau";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".GY.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "GY";
            fi.Country = "Guyana";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".HK.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "HK";
            fi.Country = "Hong Kong";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".HN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "HN";
            fi.Country = "Honduras";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".HR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "HR";
            fi.Country = "Croatia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".HT.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "HT";
            fi.Country = "Haiti";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".HU.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "HU";
            fi.Country = "Hungary";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".HW.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "HW";
            fi.Country = "Hawaii";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".IC.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "IC";
            fi.Country = "Canary Islands";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".ID.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "ID";
            fi.Country = "Indonesia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".IE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "IE";
            fi.Country = "Ireland";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".IL.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "IL";
            fi.Country = "Israel";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".IM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "IM";
            fi.Country = "Isle of Man";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".IN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            // Two-letter requests are tried as codes too. A caller passing an ordinary word such
            // as "in", "is" or "it" gets this or another real flag back rather than the
            // placeholder.
            fi.TLD = "IN";
            fi.Country = "India";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".IO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "IO";
            // The last word is shortened in the stored name, and spelling it out gives no match.
            // getFlagList shows the short form as well, in the key "IO - British Indian Ocean
            // Ter".
            fi.Country = "British Indian Ocean Ter";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".IQ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "IQ";
            fi.Country = "Iraq";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".IR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "IR";
            fi.Country = "Iran";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".IS.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "IS";
            fi.Country = "Iceland";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".IT.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "IT";
            fi.Country = "Italy";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".JI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "JI";
            fi.Country = "Channel Islands";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".JM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "JM";
            fi.Country = "Jamaica";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".JO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "JO";
            fi.Country = "Jordan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".JP.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "JP";
            fi.Country = "Japan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".KE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "KE";
            fi.Country = "Kenya";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".KG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "KG";
            fi.Country = "Kyrgyzstan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".KH.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "KH";
            fi.Country = "Cambodia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".KI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "KI";
            fi.Country = "Kiribati";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".KM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "KM";
            fi.Country = "Comoros";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".KN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "KN";
            // "St" has no full stop, and the two island names are joined by a hyphen. "st
            // kitts-nevis" matches, while "St. Kitts" or "Saint Kitts and Nevis" do not.
            fi.Country = "St Kitts-Nevis";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".KS.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "KS";
            // Word order is part of the key. "korea south" matches, "south korea" does not, and
            // plain "korea" matches neither this entry nor the NK one.
            fi.Country = "Korea South";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".KW.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "KW";
            fi.Country = "Kuwait";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".KY.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "KY";
            fi.Country = "Cayman Islands";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".KZ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "KZ";
            fi.Country = "Kazakhstan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".LA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "LA";
            fi.Country = "Laos";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".LB.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "LB";
            fi.Country = "Lebanon";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".LC.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "LC";
            fi.Country = "St Lucia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".LI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "LI";
            fi.Country = "Liechtenstein";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".LK.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "LK";
            fi.Country = "Sri Lanka";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".LR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "LR";
            fi.Country = "Liberia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".LS.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "LS";
            fi.Country = "Lesotho";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".LT.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "LT";
            fi.Country = "Lithuania";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".LU.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "LU";
            fi.Country = "Luxembourg";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".LV.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "LV";
            fi.Country = "Latvia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".LY.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "LY";
            fi.Country = "Libya";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MA";
            fi.Country = "Morocco";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MB.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MB";
            fi.Country = "St Maarten";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MC.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MC";
            fi.Country = "Monaco";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MD.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MD";
            fi.Country = "Moldova";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MG";
            fi.Country = "Madagascar";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MH.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MH";
            fi.Country = "Marshall Islands";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MI";
            fi.Country = "Midway Islands";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MK.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MK";
            fi.Country = "Macedonia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".ML.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "ML";
            fi.Country = "Mali";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MM";
            fi.Country = "Myanmar";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MN";
            fi.Country = "Mongolia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MO";
            // Only this exact spelling or the code "mo" reaches the entry; a variant spelling such
            // as "Macao" matches nothing and yields the placeholder.
            fi.Country = "Macau";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MQ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MQ";
            fi.Country = "Martinique";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MR";
            fi.Country = "Mauritania";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MS.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MS";
            fi.Country = "Montserrat";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MT.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MT";
            fi.Country = "Malta";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MU.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MU";
            fi.Country = "Mauritius";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MV.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MV";
            fi.Country = "Maldives";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MW.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MW";
            fi.Country = "Malawi";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MX.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MX";
            fi.Country = "Mexico";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MY.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MY";
            fi.Country = "Malaysia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".MZ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "MZ";
            fi.Country = "Mozambique";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NA";
            fi.Country = "Namibia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NC.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NC";
            fi.Country = "New Caledonia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NE";
            // "niger" returns this flag and "nigeria" the NG flag after it. Each equality test is
            // all or nothing, so neither name can capture a request meant for the other.
            fi.Country = "Niger";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NF.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NF";
            fi.Country = "Norfolk Island";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NG";
            fi.Country = "Nigeria";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NI";
            fi.Country = "Nicaragua";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NK.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NK";
            fi.Country = "Korea North";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NL.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NL";
            fi.Country = "Netherlands";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NO";
            fi.Country = "Norway";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NP.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NP";
            fi.Country = "Nepal";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NR";
            fi.Country = "Nauru";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NU.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NU";
            fi.Country = "Niue";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".NZ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "NZ";
            fi.Country = "New Zealand";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".OM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "OM";
            fi.Country = "Oman";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PA";
            fi.Country = "Panama";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PE";
            fi.Country = "Peru";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PF.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PF";
            fi.Country = "French Polynesia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PG";
            fi.Country = "Papua New Guinea";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PH.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PH";
            fi.Country = "Philippines";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PK.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PK";
            fi.Country = "Pakistan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PL.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PL";
            fi.Country = "Poland";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PM";
            fi.Country = "St Pierre & Miquelon";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PN";
            fi.Country = "Pitcairn Island";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PR";
            fi.Country = "Puerto Rico";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PS.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PS";
            fi.Country = "Palestine";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PT.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PT";
            fi.Country = "Portugal";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PW.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PW";
            fi.Country = "Palau Island";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".PY.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "PY";
            fi.Country = "Paraguay";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".QA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "QA";
            fi.Country = "Qatar";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".RE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "RE";
            fi.Country = "Reunion";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".RO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "RO";
            fi.Country = "Romania";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".RU.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "RU";
            // Only the short form stored here matches by name; a longer formal name for the same
            // country finds nothing, while "ru" always reaches this entry.
            fi.Country = "Russia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".RW.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "RW";
            fi.Country = "Rwanda";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SA";
            fi.Country = "Saudi Arabia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SB.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SB";
            fi.Country = "Solomon Islands";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SC.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SC";
            fi.Country = "Seychelles";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SD.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SD";
            fi.Country = "Sudan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SE";
            fi.Country = "Sweden";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SG";
            fi.Country = "Singapore";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SH.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SH";
            fi.Country = "St Helena";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SI";
            fi.Country = "Slovenia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SJ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SJ";
            fi.Country = "Svalbard";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SK.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SK";
            fi.Country = "Slovakia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SL.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SL";
            fi.Country = "Sierra Leone";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SM";
            fi.Country = "San Marino";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SN";
            fi.Country = "Senegal";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SO";
            fi.Country = "Somalia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SR";
            fi.Country = "Suriname";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".ST.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "ST";
            fi.Country = "Sao Tome & Principe";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SV.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SV";
            fi.Country = "El Salvador";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SY.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SY";
            fi.Country = "Syria";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".SZ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "SZ";
            fi.Country = "Swaziland";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TA";
            fi.Country = "Tahiti";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TC.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TC";
            fi.Country = "Turks & Caicos Is";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TD.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TD";
            fi.Country = "Chad";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TF.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TF";
            fi.Country = "French Southern Ter";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TG";
            fi.Country = "Togo";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TH.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TH";
            fi.Country = "Thailand";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TJ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TJ";
            fi.Country = "Tajikistan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TK.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TK";
            fi.Country = "Tokelau";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TL.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TL";
            fi.Country = "East Timor";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TM";
            fi.Country = "Turkmenistan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TN";
            fi.Country = "Tunisia";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TO.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TO";
            fi.Country = "Tonga";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TR.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TR";
            fi.Country = "Turkey";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TT.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TT";
            fi.Country = "Trinidad & Tobago";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TV.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TV";
            fi.Country = "Tuvalu";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TW.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TW";
            fi.Country = "Taiwan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".TZ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "TZ";
            fi.Country = "Tanzania";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".UA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "UA";
            fi.Country = "Ukraine";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".UG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "UG";
            fi.Country = "Uganda";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".US.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "US";
            // Only the full "united states of america" matches by name. "united states" or "usa"
            // receive the placeholder, while "us" returns this picture.
            fi.Country = "United States of America";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".UY.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "UY";
            fi.Country = "Uruguay";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".UZ.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "UZ";
            fi.Country = "Uzbekistan";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".VC.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "VC";
            fi.Country = "St Vincent & Grenadines";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".VE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "VE";
            fi.Country = "Venezuela";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".VG.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "VG";
            // Parentheses are part of this name and of the VI name below, so the two entries
            // differ only in the text inside them. "virgin islands (usa)" returns VI, and "virgin
            // islands" alone returns neither.
            fi.Country = "Virgin Islands (Brit)";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".VI.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "VI";
            fi.Country = "Virgin Islands (USA)";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".VN.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "VN";
            // Stored as one word, so "viet nam" with a space does not match; only "vietnam" or
            // "vn" reaches this entry.
            fi.Country = "Vietnam";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".VS.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "VS";
            fi.Country = "Vatican City State";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".VU.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "VU";
            fi.Country = "Vanuatu";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".WF.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "WF";
            fi.Country = "Wallis & Futuna Is";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".WK.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "WK";
            fi.Country = "Wake Island";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".WS.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "WS";
            fi.Country = "Samoa";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".YE.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "YE";
            fi.Country = "Yemen";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".YT.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "YT";
            fi.Country = "Mayotte";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".ZA.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "ZA";
            fi.Country = "South Africa";
            this.addFlags(fi);

            fileLocation = imgBaseLocation + ".ZM.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "ZM";
            fi.Country = "Zambia";
            this.addFlags(fi);

            // This is the last block, so a request that matches nothing is compared with each
            // earlier entry before getFlag falls back to the placeholder. Any block added after
            // this one is also searched last and gets the highest getFlagList index.
            fileLocation = imgBaseLocation + ".ZW.gif";
            fileStream = ma.GetManifestResourceStream(fileLocation);

            fi = new FlagImage();
            fi.flag = Image.FromStream(fileStream);
            fi.TLD = "ZW";
            fi.Country = "Zimbabwe";
            // Once this add returns, the list is complete and loadFlags ends. From then on the
            // class only reads _flags and never changes it.
            this.addFlags(fi);
	    }

        /// <summary>
        /// The single place where entries enter the list. It appends without checking for an
        /// existing code or name, so a duplicate would be stored twice, and getFlag would always
        /// stop at the earlier copy.
        /// </summary>
        private void addFlags(FlagImage fi)
        {
            // Guards against a list that was never created. loadFlags creates the list before its
            // first call here, so in the shown flow the check passes and the entry is kept.
            if (_flags != null)
            {
                // List.Add appends at the end, so the final list order equals the order of calls
                // from loadFlags.
                _flags.Add(fi);
            }
        }
    }
}
