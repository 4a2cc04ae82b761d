using System;
using System.Collections;

using ICSharpCode.SharpZipLib.Zip;


namespace ixneVio.ClassLib.Maps
{
    /// <summary>
    /// Der Uebersetzer fuer XML Entitaeten
    /// </summary>
    public class NamedEntities
    {

        /// <summary>
        /// Maps each character to its entity, for example "&lt;" to "&amp;lt;". ReplaceXMLEntities
        /// uses the map in reverse.
        /// </summary>
        private Hashtable _entities;

        /// <summary>
        /// Create an new NamedEntities object and put all default XML entities into the hashtable
        /// </summary>
        public NamedEntities()
        {
            _entities = new Hashtable();
            _entities.Add("<", "&lt;");
            _entities.Add(">", "&gt;");
            _entities.Add("&", "&amp;");
            _entities.Add("\"", "&quot;");
            _entities.Add("'", "&apos;");
        }

        /// <summary>
        /// Alle XML-Entitaeten in der Zeichenkette werden in die jeweils angegebenen Zeichen umgerechnet
        /// </summary>
        /// <param name="text" type="string">
        ///     <para>
        ///         Any String
        ///     </para>
        /// </param>
        /// <returns>String with the XML entities replaced by their characters</returns>
        public string ReplaceXMLEntities(string text)
        {
            // Hashtable order is not defined, so "&amp;" is held back and replaced last. Otherwise
            // "&amp;lt;" could first become "&lt;" and then "<", when it should become "&lt;".
            foreach (DictionaryEntry de in _entities)
            {
                if (de.Key.ToString() == "&")
                    continue;
                // text must not be null, because string.Replace would throw on it.
                text = text.Replace(de.Value.ToString(), de.Key.ToString());
            }
            text = text.Replace("&amp;", "&");
            return text;
        }

    }
}
