namespace ixneVio.Data {
    using System;
    using System.Collections;
    using Quavito.Collections;
    using Quavito.Eva;
    
    
    /// <summary>
    //<summary xml:lang="pt-BR">
    ///Implementação do interface System.Collections.IComparer para permitir a ordenação de tipos de objetos que podem ser comparados
    /// por herança.
    ///</summary>
    /// <remarks>
    //<remarks xml:lang="pt-BR">
    ///A ordenação é realizada da seguinte forma: 1) Compara-se o nível destes elementos na hierarquia, se o elemento do
    /// repositório pai ou filho atual tem nível maior então já temos o resultado da comparação. 2) Se os elementos estão
    /// no mesmo nível hierárquico, nós comparamos os nomes dos elementos para obter o resultado da comparação.
    ///</remarks>
    public class InheritanceComparer : IComparer {
        /// <summary>
        /// Filled only through CheckAddDuplicate. It holds each non-null object once.
        /// </summary>
        private ArrayList _duplicates;
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Construtor de InheritanceComparer.
        ///</summary>
        public InheritanceComparer() {
            this._duplicates = new ArrayList();
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Coleção que contém todos os objetos duplicados ordenados.
        ///</summary>
        public ArrayList Duplicates {
            get {
                return this._duplicates;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Realiza a comparação utilizando os nomes e níveis dos objetos
        ///</summary>
        /// <param name="x">
        ///<param name="x" xml:lang="pt-BR">Objeto a ser comparado</param>
        ///</param>
        /// <param name="y">
        ///<param name="y" xml:lang="pt-BR">Objeto a ser comparado</param>
        ///</param>
        /// <returns>
        ///<returns xml:lang="pt-BR">Resultado da comparação dos objetos</returns>
        ///</returns>
        public int Compare(object x, object y) {
            // Reference equality. The same object, or two nulls, compare equal without GetValues.
            // A single null argument throws in GetValues.
            if ((x==y)) {
                return 0;
            }
            string xName;
            int xLevel;
            this.GetValues(x, out xName, out xLevel);
            string yName;
            int yLevel;
            this.GetValues(y, out yName, out yLevel);
            // Lower hierarchy levels sort first. For example, level 3 against level 1 returns 2,
            // so x goes after y.
            int levelResult = (xLevel-yLevel);
            if ((levelResult != 0)) {
                return levelResult;
            }
            // Only reached on equal levels. This is a culture-sensitive comparison, and a null
            // name sorts before any other name.
            int nameResult = String.Compare(xName, yName);
            if ((nameResult == 0)) {
                this.CheckAddDuplicate(x);
                this.CheckAddDuplicate(y);
            }
            return nameResult;
        }
        
        private void CheckAddDuplicate(object o) {
            // Contains uses Equals, so an object already listed is not added twice.
            if (((o != null) 
                        && !this._duplicates.Contains(o))) {
                this._duplicates.Add(o);
            }
        }
        
        private void GetValues(object o, out string name, out int level) {
            // Matching is on the exact runtime type, so subclasses of the listed types fall
            // through to the exception. A null o throws on GetType.
            Type t = o.GetType();
            if ((t == typeof(TypeRepository))) {
                name = (o as TypeRepository).Name;
                level = (o as TypeRepository).Node.Level;
                return;
            }
            if ((t == typeof(EntityType))) {
                name = (o as EntityType).Name;
                level = (o as EntityType).Repository.Node.Level;
                return;
            }
            if ((t == typeof(EntityAnalyzer))) {
                name = (o as EntityAnalyzer).Name;
                level = (o as EntityAnalyzer).Repository.Node.Level;
                return;
            }
            if ((t == typeof(CoreObjectReader))) {
                name = (o as CoreObjectReader).Name;
                level = (o as CoreObjectReader).Repository.Node.Level;
                return;
            }
            if ((t == typeof(CoreObjectWriter))) {
                name = (o as CoreObjectWriter).Name;
                level = (o as CoreObjectWriter).Repository.Node.Level;
                return;
            }
            if ((t == typeof(FileTypeRecognizer))) {
                name = (o as FileTypeRecognizer).Name;
                level = (o as FileTypeRecognizer).TypeRepository.Node.Level;
                return;
            }
            if ((t == typeof(MapDef))) {
                name = (o as MapDef).Name;
                level = (o as MapDef).Node.Level;
                return;
            }
            if ((t == typeof(JobDef))) {
                name = (o as JobDef).Name;
                level = (o as JobDef).Node.Level;
                return;
            }
            if ((t == typeof(EntityContainerizer))) {
                name = (o as EntityContainerizer).Name;
                level = (o as EntityContainerizer).Repository.Node.Level;
                return;
            }
            // Any type not listed here cannot be sorted or deduplicated.
            throw new Exception("Unsupported InheritanceType " + t.FullName);
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Remove os elementos duplicados de um conjunto.
        ///</summary>
        /// <param name="src">
        ///<param name="src" xml:lang="pt-BR">Conjunto objeto a ser tratado.</param>
        ///</param>
        /// <returns>
        ///<returns xml:lang="pt-BR">Conjunto objeto tratado.</returns>
        ///</returns>
        public IReadSet RemoveDuplicates(IReadSet src) {
            // Keys on name only, case-sensitive, ignoring level. The first object enumerated with
            // a given name wins, e.g. "A" at level 2 then "A" at level 1 keeps the level 2 one. A
            // null name makes Hashtable.Add throw.
            Hashtable ht = new Hashtable();
            ArrayList removed = new ArrayList();
            string name;
            int level;
            foreach (object o in src) {
                this.GetValues(o, out name, out level);
                if (!ht.ContainsKey(name)) {
                    ht.Add(name, o);
                }
                else {
                    removed.Add(o);
                }
            }
            // The later occurrences are subtracted from the source set to build the result.
            return src.Minus(removed);
        }
    }
}
