/*
 * Supplies a fresh random Guid as the generated value and ignores the meta class.
 */
using System;

namespace Quavito.Eva.Core.Persistence {
  public class GuidGenerator : IGenerator {
    public object Generate(MetaClass metaClass) {
      return Guid.NewGuid();
    }
  }
}
