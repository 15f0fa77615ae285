/*
 * Checks an XML string against one schema file and answers pass or fail as a bool, writing each
 * problem to the trace output. ValidateXML resets a shared success flag, then reads the whole
 * string through a validating reader. Both the caught exceptions and the ValidationHandler
 * callback clear that flag, so the result of a call depends on both paths.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Diagnostics;

namespace ValleTia.UiUASAdmin
{
    public class XMLValidator
    {
        private bool m_success;

        public XMLValidator()
        {

        }

        public bool ValidateXML(string XML_inString, string XMLSchemaFile, string targetNameSpace)
        {
            m_success = true;

            // Set the validation settings.
            XmlSchemaSet schemas = new XmlSchemaSet();
            // The schema file is loaded here, outside the try block, so a missing or broken schema
            // file throws to the caller instead of giving false.
            schemas.Add(targetNameSpace, XMLSchemaFile);

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas = schemas;
            // With warnings reported, the handler also runs for warnings, so a warning alone makes
            // the result false.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            settings.ValidationEventHandler += new ValidationEventHandler(ValidationHandler);

            // Create the XmlReader object.
            XmlReader reader = XmlReader.Create(new StringReader(XML_inString), settings);

            // Parse the file. 
            try
            {

                while (reader.Read()) ;

            }
            catch (XmlSchemaException exception)
            {
                m_success = false;
                Trace.WriteLine("\r\n\tXML Schema error: " + exception.Message, "Debug");
            }
            catch (XmlException exception)
            {
                m_success = false;
                Trace.WriteLine("\r\n\tXML syntax error: " + exception.Message, "Debug");
            }
            catch (Exception exception)
            {
                m_success = false;
                Trace.WriteLine("\r\n\tUnknown error: " + exception.Message, "Debug");
            }
            reader.Close();

            return m_success;
        }

        private void ValidationHandler(object sender, ValidationEventArgs args)
        {
            m_success = false;
            Trace.WriteLine("\r\n\tValidation error: " + args.Message + args.Exception + args.Severity);
        }
    }
}
