/*
 * This is the common entry point Program calls to write the scanned documents in the chosen
 * format.
 */
using System.Collections.Generic;

namespace FileListBuilder
{
   interface IWriter
   {
       void Write(Options options, List<Document> lstDocuments);
   }
}
