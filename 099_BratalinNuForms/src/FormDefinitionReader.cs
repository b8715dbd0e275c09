using System.IO;
using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Forms;


namespace Bratalin.NuForms
{
    /// <summary>
    /// Reads "NUFORM DEFINITION" files into FormDefinition objects.
    /// </summary>
    public class FormDefinitionReader : NuFormDataReader, IFormDefinitionReader<FormDefinition>
    {
        #region IFormDefinitionReader<FormDefinition> Members

        public FormDefinition Load( string path )
        {
            string formData = File.ReadAllText( path );

            // Uses the name stored in the file's FORMNAME variable.
            return this.Parse( formData );
        }

        public FormDefinition Parse( string nufFileText )
        {
            return this.Parse( "", nufFileText );
        }

        // override the formName stored in the NUF
        public FormDefinition Load( string formName, string path )
        {
            string formData = File.ReadAllText( path );

            return this.Parse( formName, formData );
        }

        public FormDefinition Parse( string formName, string nufFileText )
        {
            FormDefinition formDef = new FormDefinition();

            Dictionary<string, string> variables = null;
            Dictionary<string, List<List<string>>> sectionValues = null;

            // Throws if the first non-comment line is not "NUFORM DEFINITION".
            ParseFileData( nufFileText, "NUFORM DEFINITION", out variables, out sectionValues );

            //
            // Build the object
            //

            //
            // NOTE: the formName passed by the caller overrides the name stored in the NUF,
            // NOTE: since the NUF is often a publicly available template so the name stored there
            // NOTE: will be unintentional. We rely on the caller to tell us what name to use.
            if( formName == "" )
            {
                // Throws KeyNotFoundException when the file has no FORMNAME variable and no name
                // was passed.
                formDef.FormName = variables[ "FORMNAME" ];
            }
            else
            {
                formDef.FormName = formName;
            }

            foreach( string sectionName in sectionValues.Keys )
            {
                foreach( List<string> columns in sectionValues[ sectionName ] )
                {
                    // Only the FIELDS section is read; rows in other sections are ignored.
                    switch( sectionName )
                    {
                        case "FIELDS":
                        {
                            // Columns are looked up by position, so a short row still yields a
                            // definition with blank name, null type or blank comments.
                            formDef.FormFieldDefinitions.Add( new FormFieldDefinition
                                                              {
                                                                FieldName = GetLineField_String( columns, NUFCOLUMN_FIELD_TARGETNAME ),
                                                                DataType = GetLineField_Type( columns, NUFCOLUMN_FIELD_DATATYPE ),
                                                                Comments= GetLineField_String(columns, NUFCOLUMN_FIELD_COMMENTS)
                                                              } );

                            break;
                        }
                    }
                }

            }

            //
            // Return the object
            //

            return formDef;

        }

        #endregion

        #region nuf file format versioning
        /// <summary>
        /// Column positions within a FIELDS row; new columns must go after these to stay readable
        /// by older readers.
        /// </summary>
        private readonly int NUFCOLUMN_FIELD_TARGETNAME = 0;
        private readonly int NUFCOLUMN_FIELD_DATATYPE = 1;
        private readonly int NUFCOLUMN_FIELD_COMMENTS = 2;
        #endregion

    }
}
