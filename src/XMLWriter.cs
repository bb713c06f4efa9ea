/*
 * Writes the whole document list as one XML file with DataContractSerializer, which serializes
 * each Document's DataMember properties. The file is placed in StartDirectory, named
 * OutputFilename plus "." and the format text, for example FileList.XML.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;

namespace FileListBuilder
{
   class XMLWriter : IWriter
    {
        public void Write(Options options, List<Document> lstDocuments)
        {
            // Serialisation XML

            string sPath = Path.Combine(options.StartDirectory, options.OutputFilename) + "." + options.OutputFileFormat;
            Program.Log(0, "Start writing result file in " + sPath,options);

            // FileMode.Create replaces any existing file with that name.
            FileStream fs = new FileStream(sPath,FileMode.Create);
            DataContractSerializer ser =new DataContractSerializer(typeof(List<Document>));
            ser.WriteObject(fs, lstDocuments);
            fs.Close();

            Program.Log(0, "End writing result file",options);
        }
    }
}
