/*
 * Turns one file path into a record by reading its file name as a coded reference, and marks the
 * class and its properties for DataContract serialization so XMLWriter can write a list of them.
 * Program creates one Document per file found and passes the whole list to a writer.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;

namespace FileListBuilder
{   
    [DataContract]
    public class Document
    {
        /// <summary>
        /// For a name such as "PG-QGR-001-v1_nom du fichier.pdf", splitting on '_' gives
        /// "PG-QGR-001-v1" and "nom du fichier.pdf", and splitting the first part on '-' gives Type
        /// PG, Service QGR, Numero 001 and Version v1, with Title "nom du fichier". Tags past the
        /// fourth and code parts past the second are ignored.
        /// </summary>
        public Document(string sCompleteFileName, Options options)
        {
            try
            {
                // The raw path is kept as is after the prefix, backslashes included.
                CompleteFileName = @"file:///" + sCompleteFileName;
                Directory = Path.GetDirectoryName( sCompleteFileName);
                FileName = Path.GetFileName(sCompleteFileName);

                //Analyse de la nomenclature
                string[] TagCodeName = FileName.Split(options.CodeSeparator);
                string[] TagName = TagCodeName[0].Split(options.TagSeparator);

                Type = TagName[0];
                Service = TagName[1];
                Numero = TagName[2];
                Version = TagName[3];
                Title = Path.GetFileNameWithoutExtension(TagCodeName[1]);
            }
            catch (Exception )
            {
                // A name with fewer than two code parts or four tags makes an index throw above.
                // The path properties set before it stay filled and the rest stay null, which
                // XLSWriter leaves as blank cells.
                Program.NumberOfFileNOK++;
                Program.Log(-1, string.Format("Bad filename format. [{0}]", sCompleteFileName),options);
            }
     }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Service { get; set; }

        [DataMember]
        public string Numero { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string CompleteFileName { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string Directory { get; set; }


    }
}
