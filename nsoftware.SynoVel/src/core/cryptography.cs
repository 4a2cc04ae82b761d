/*
 * Builds and checks PKCS7-style messages by assembling ipe67e8 content-info trees out of the
 * tagged elements, encoding them with b() and parsing them with a(byte[]). ipe67ak signs and
 * verifies single-signer data, envelopes data to several certificates under one session key, and
 * opens such envelopes with a private key. ipe67ga and ipe67p perform the DES and RC2 block
 * encryption that the envelope code selects. ipe67ax carries a certificate into verification and
 * carries the digest, algorithm and certificate out of it. ipe67fk caches a key parsed from its
 * store. Failures surface as ipe67y with a numeric code.
 */
namespace nsoftware.core {
    using System;
    using nsoftware.core.j2cs;
    using System.Security.Cryptography;

    internal class ipe67ga {

        /// <summary>
        /// Uses DES in the provider's default CBC mode with PKCS7 padding, so output is always
        /// padded up to the next multiple of 8 bytes: 13 input bytes give 16, and 16 give 24. Key
        /// and IV must each be 8 bytes, or the provider throws.
        /// </summary>
        public static byte[] b(byte[] data, byte[] key, byte[] iv) {
            ICryptoTransform transform = null;
            SymmetricAlgorithm algorithm = new DESCryptoServiceProvider();
            algorithm.Padding = PaddingMode.PKCS7;
            transform = algorithm.CreateEncryptor(key, iv);
            byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
            return result;
        }

        /// <summary>
        /// Undoes b with the same settings and strips the padding, so 24 encrypted bytes of a
        /// 16-byte message give 16 bytes back.
        /// </summary>
        public static byte[] a(byte[] data, byte[] key, byte[] iv) {
            ICryptoTransform transform = null;
            SymmetricAlgorithm algorithm = new DESCryptoServiceProvider();
            algorithm.Padding = PaddingMode.PKCS7;
            transform = algorithm.CreateDecryptor(key, iv);
            byte[] result = transform.TransformFinalBlock(data, 0, data.Length);

            return result;
        }
    }

    /// <summary>
    /// On input, the verifier reads c as the caller's signer certificate; null or empty means it
    /// searches the message instead. On success it sets a to the content digest, b to the digest
    /// algorithm identifier and c to the certificate it used.
    /// </summary>
    internal class ipe67ax {
        public byte[] a = null;
        public ipe67d b = ipe67d.a("");
        public byte[] c = null;
    }

    class ipe67ak {

        /// <summary>
        /// Only two digest identifiers are handled: ipe67ee.k, which signing maps from "MD5", goes
        /// to ipe67ev.b, and ipe67ee.j, mapped from "SHA1", goes to ipe67ev.a. Any other identifier
        /// throws code 220.
        /// </summary>
        private static byte[] ComputeDigest(byte[] data, ipe67d algorithm) {
            byte[] digest;
            if (algorithm.c(ipe67d.a(ipe67ee.k))) {
                digest = ipe67ev.b(data);
            } else if (algorithm.c(ipe67d.a(ipe67ee.j))) {
                digest = ipe67ev.a(data);
            } else {
                throw new ipe67y(220, ipe67d.a("Unable to compute message digest."));
            }

            return digest;
        }

        /// <summary>
        /// Two nulls count as equal and one null as unequal; after that, lengths and then bytes are
        /// compared, stopping at the first difference: {1,2} against {1,3} stops at index 1 with
        /// false.
        /// </summary>
        public static bool a(byte[] first, byte[] second) {
            bool equal;
            if (first == null && second == null) {
                equal = true;
            } else if (first == null || second == null) {
                equal = false;
            } else if (first.Length != second.Length) {
                equal = false;
            } else {
                equal = true;
                int index;
                for (index = 0; index < first.Length; index++) {
                    if (first[index] != second[index]) {
                        equal = false;
                        break;
                    }
                }
            }
            return equal;
        }

        /// <summary>
        /// Verifies a single-signer signed message and returns the content it covers, which is
        /// either the caller's data or the content embedded in the signature. The signer
        /// certificate comes from result.c or, when that is empty, from the message's certificates
        /// matched by serial number. result is filled only after every check passes.
        /// </summary>
        public static byte[] a(byte[] signature, byte[] data, ipe67ax result) {
            try {
                byte[] certificate = result.c;

                ipe67e8 contentInfo = new ipe67e8();
                try {
                    contentInfo.a(signature);
                } catch (Exception) {
                    throw new ipe67y(196, ipe67d.a("Signature is not a correct PKCS7 signature."));
                }

                if (!(contentInfo.xy.xw is ipe67fu)) {
                    throw new ipe67y(196, ipe67d.a("Signature is not a correct PKCS7 signature."));
                }

                ipe67fu signedData = (ipe67fu)contentInfo.xy.xw;
                // Embedded content is used only when the caller passes null or empty data, so
                // supplied data takes precedence, which is what a detached signature needs.
                if (signedData.c.xy.xw is ipe67ci) {
                    if (data == null || data.Length == 0) {
                        data = ((ipe67ci)signedData.c.xy.xw).vk;
                    }
                }

                if (data == null) {
                    throw new ipe67y(196, ipe67d.a("Data not provided to verifySignature, and not included in the signature."));
                }

                // Exactly one signer and exactly one digest algorithm are accepted; zero or
                // several throw.
                if (signedData.f.a() != 1) {
                    throw new ipe67y(196, ipe67d.a("Message was signed by multiple signers, or none."));
                }

                if (signedData.yt.yo.c() != 1) {
                    throw new ipe67y(196, ipe67d.a("Signed message contained multiple message digests, or else none."));
                }

                ipe67fn digestAlgorithm = (ipe67fn)signedData.yt.yo.d(0);
                ipe67bv signerInfo = signedData.f.a(0);

                // The signer's digest algorithm must equal the one listed in the signed data,
                // because that single identifier drives both hashes below.
                if (!signerInfo.c.xn.vj.c(ipe67d.a(digestAlgorithm.xn.vj))) {
                    throw new ipe67y(ipe67d.a("Mismatch in message digest algorithm information."));
                }

                if (!signerInfo.e.xn.vj.c(ipe67d.a(ipe67ee.a))) {
                    throw new ipe67y(ipe67d.a("Message digest was encrypted with unknown algorithm."));
                }

                // The signer is found by serial number alone; the issuer is not compared.
                byte[] serialNumber = signerInfo.yq.xk.vi;
                byte[] encryptedDigest = signerInfo.f.vk;

                ipe67ay signerCert = null;
                // A supplied certificate is not searched for: it must carry the signer's serial,
                // or verification fails with code 201.
                if (certificate != null && certificate.Length != 0) {
                    signerCert = new ipe67ay();
                    signerCert.a(certificate);
                    if (!a(signerCert.yf.ye.vi, serialNumber)) {
                        throw new ipe67y(201, ipe67d.a("The certificate specified does not match the signature."));
                    }
                } else {
                    if (signedData.d.yn.c() == 0) {
                        throw new ipe67y(ipe67d.a("A certificate was not provided, and was not included in the signed message."));
                    }

                    int certIndex;
                    // Stops at the first embedded certificate whose serial matches. Each entry
                    // must hold a certificate in yl or in ym.yj.yi; an entry with neither fails
                    // the whole check.
                    for (certIndex = 0; signerCert == null && certIndex < signedData.d.yn.c(); certIndex++) {
                        ipe67ew choice = (ipe67ew)signedData.d.yn.d(certIndex);
                        ipe67ay candidate = null;
                        if (choice.yl != null) {
                            candidate = choice.yl;
                        } else if (choice.ym != null) {
                            candidate = choice.ym.yj.yi;
                        } else {
                            throw new ipe67y(196, ipe67d.a("Signed content contained an empty certificate."));
                        }

                        byte[] candidateSerial = candidate.yf.ye.vi;
                        if (a(candidateSerial, serialNumber)) {
                            signerCert = candidate;
                            // Re-encoded so that result.c returns the certificate found in the
                            // message.
                            certificate = signerCert.b();
                        }
                    }

                    if (signerCert == null) {
                        throw new ipe67y(201, ipe67d.a("Could not find a certificate matching the signature."));
                    }
                }

                ipe67cn publicKey = (ipe67cn)signerCert.yf.g.c;
                // Applies the signer's public key parts to the encrypted digest; the output is
                // parsed further below as an ipe67ad to extract the signed digest.
                byte[] decryptedDigest = ipe67dn.a(encryptedDigest, publicKey.xz.vi, publicKey.ya.vi);

                byte[] contentDigest = ComputeDigest(data, digestAlgorithm.xn.vj);
                byte[] expectedDigest = null;
                // Without authenticated attributes, the signature covers the content digest
                // directly. With them, it covers a hash of the encoded attributes, and the content
                // digest must instead match the ipe67ee.l attribute.
                if (!signerInfo.d.vg) {
                    expectedDigest = contentDigest;
                } else {
                    byte[] attributes = signerInfo.d.b();
                    // The first byte of the encoding, which is its tag, is set to 49 before
                    // hashing, so the hash covers the attributes under that tag rather than the
                    // tag they carry inside the signer info.
                    attributes[0] = ((byte)49);
                    expectedDigest = ComputeDigest(attributes, digestAlgorithm.xn.vj);

                    bool digestFound = false;

                    int attributeIndex;
                    for (attributeIndex = 0; attributeIndex < signerInfo.d.xf.c(); attributeIndex++) {
                        if (((ipe67gd)signerInfo.d.xf.d(attributeIndex)).xd.vj.c(ipe67d.a(ipe67ee.l))) {
                            ipe67fx values = ((ipe67gd)signerInfo.d.xf.d(attributeIndex)).xe;
                            // That attribute must have exactly one value. Only the first attribute
                            // with this identifier is examined, because the loop breaks after it.
                            if (values.xc.c() != 1) {
                                throw new ipe67y(196, ipe67d.a("Could not find Message Digest in authenticatedAttributes."));
                            }


                            ipe67fw value = (ipe67fw)values.xc.d(0);
                            // The value is re-encoded and parsed again as an ipe67gl to get its
                            // bytes; this throws if its tag is not 4, with bit 0x20 ignored.
                            ipe67gl digestValue = new ipe67gl();
                            digestValue.a(value.b());

                            if (!a(digestValue.vk, contentDigest)) {
                                throw new ipe67y(196, ipe67d.a("Message digest mismatch in signature."));
                            }
                            digestFound = true;
                            break;
                        }
                    }

                    if (!digestFound) {
                        throw new ipe67y(196, ipe67d.a("Unable to find message digest in signature."));
                    }
                }

                ipe67ad digestInfo = new ipe67ad();
                digestInfo.a(decryptedDigest);
                byte[] signedDigest = digestInfo.yv.vk;

                // The digest recovered from the signature must equal the expected digest from
                // whichever branch ran above.
                if (!a(expectedDigest, signedDigest)) {
                    throw new ipe67y(196, ipe67d.a("Signature is not valid!"));
                }

                result.a = contentDigest;
                result.b = digestAlgorithm.xn.vj;
                result.c = certificate;

                return data;
            } catch (ipe67gc) {
                throw new ipe67y(196, ipe67d.a("Unable to verify signature."));
            } catch (Exception ex) {
                if (ex is ipe67y) {
                    throw (ipe67y)ex;
                }
                throw new ipe67y(196, ipe67d.a(ipe67d.a("Unable to verify signature: "), ipe67y.a(ex)));
            }
        }

        /// <summary>
        /// Produces an encoded single-signer signed message by applying the private key parts to an
        /// ipe67ad that holds the algorithm and the digest. A non-null digest is used as given and
        /// data is not hashed, but data is still embedded unless detached is true.
        /// </summary>
        public static byte[] a(byte[] data, byte[] privateExponent, byte[] modulus, byte[] certificate, ipe67d hashAlgorithm, bool detached, bool includeCertificate, byte[] digest) {
            try {
                // An empty name defaults to "SHA1"; the name then passes through g() before it is
                // matched.
                if (hashAlgorithm.c("")) {
                    hashAlgorithm = ipe67d.a("SHA1");
                }
                hashAlgorithm = ipe67d.a(hashAlgorithm.g());

                ipe67ay signerCert = new ipe67ay();
                try {
                    signerCert.a(certificate);
                } catch (Exception) {
                    throw new ipe67a8(10280, ipe67d.a("Unable to parse certificate."));
                }

                ipe67fn digestAlgorithm = new ipe67fn();
                // Accepts the names "SHA1" and "MD5" or either digest identifier itself; anything
                // else throws code 194.
                if (hashAlgorithm.c("SHA1")) {
                    digestAlgorithm.xn.vj = ipe67ee.j;
                } else if (hashAlgorithm.c("MD5")) {
                    digestAlgorithm.xn.vj = ipe67ee.k;
                } else if (hashAlgorithm.c(ipe67d.a(ipe67ee.j)) || hashAlgorithm.c(ipe67d.a(ipe67ee.k))) {
                    digestAlgorithm.xn.vj = hashAlgorithm;
                } else {
                    throw new ipe67y(194, ipe67d.a("Unrecognized hash algorithm."));
                }

                byte[] messageDigest;
                if (digest == null) {
                    messageDigest = ComputeDigest(data, digestAlgorithm.xn.vj);
                } else {
                    messageDigest = digest;
                }

                ipe67ad digestInfo = new ipe67ad();
                digestInfo.yu.xn = digestAlgorithm.xn;
                digestInfo.yv.vk = messageDigest;
                byte[] encryptedDigest = ipe67dn.a(digestInfo.b(), modulus, privateExponent, true);

                ipe67bv signerInfo = new ipe67bv();
                // The issuer and serial copied from the certificate are what the verifier later
                // uses to find this certificate.
                signerInfo.yp.vh = 1;
                signerInfo.yq.xj = signerCert.yf.d;
                signerInfo.yq.xk = signerCert.yf.ye;
                signerInfo.c = digestAlgorithm;
                signerInfo.e.xn.vj = ipe67ee.a;
                signerInfo.f.vk = encryptedDigest;

                ipe67fu signedData = new ipe67fu();
                signedData.ys.vh = 1;
                signedData.yt.a(digestAlgorithm);
                signedData.c.xx.vj = ipe67ee.b;
                // Detached output puts a content-less ipe67f3 in place of the content and clears
                // the presence flag, so a verifier must then be given the data.
                if (!detached) {
                    ipe67ci content = new ipe67ci();
                    content.vk = data;
                    signedData.c.xy.xw = content;
                } else {
                    signedData.c.xy.xw = new ipe67f3();
                }
                signedData.c.xy.a(!detached);

                // Embedding the signer certificate lets a later verification run without a
                // certificate from the caller.
                if (includeCertificate) {
                    ipe67da certificates = new ipe67da();
                    ipe67ew choice = new ipe67ew();
                    choice.yl = signerCert;
                    certificates.a(choice);
                    signedData.d = certificates;
                }
                signedData.d.a(includeCertificate);
                signedData.f.a(signerInfo);

                ipe67e8 contentInfo = new ipe67e8();
                contentInfo.xx.vj = ipe67ee.h;
                contentInfo.xy.xw = signedData;
                return contentInfo.b();
            } catch (Exception ex) {
                if (ex is ipe67y) {
                    throw (ipe67y)ex;
                }
                throw new ipe67y(220, ipe67d.a(ipe67d.a("Unable to prepare signature: "), ipe67y.a(ex)));
            }
        }

        /// <summary>
        /// Envelopes data for the first count certificates. One session key encrypts the content,
        /// and that key is encrypted separately with each certificate's public key into that
        /// certificate's own recipient entry.
        /// </summary>
        public static byte[] a(byte[] data, byte[][] certificates, int count, ipe67d algorithm, int keySize) {
            try {
                ipe67ay[] parsedCerts = new ipe67ay[count];
                ipe67cn[] publicKeys = new ipe67cn[count];
                int certIndex;
                for (certIndex = 0; certIndex < count; certIndex++) {
                    // certificates needs at least count entries; a null or empty entry throws with
                    // its 1-based position, so index 0 is reported as "Certificate 1".
                    if (certificates[certIndex] == null || certificates[certIndex].Length == 0) {
                        throw new ipe67y(ipe67d.a("Certificate " + (certIndex + 1) + " was null."));
                    }
                    parsedCerts[certIndex] = new ipe67ay();
                    parsedCerts[certIndex].a(certificates[certIndex]);
                    publicKeys[certIndex] = (ipe67cn)parsedCerts[certIndex].yf.g.c;
                }

                byte[] iv = new byte[8];
                byte[] encryptedContent = new byte[0];
                byte[][] encryptedKeys = new byte[count][];

                // Three algorithms fix the key size and override the caller's value: ipe67ee.d
                // uses 192 bits, ipe67ee.e 64 and ipe67ee.f 128. ipe67ee.c keeps the caller's
                // keySize.
                if (algorithm.c(ipe67d.a(ipe67ee.d))) {
                    keySize = 192;
                } else if (algorithm.c(ipe67d.a(ipe67ee.e))) {
                    keySize = 64;
                } else if (algorithm.c(ipe67d.a(ipe67ee.f))) {
                    keySize = 128;
                }

                // The key is keySize / 8 bytes long, so the size must be a multiple of 8: 40 gives
                // a 5-byte key, while 41 throws code 194.
                if (keySize % 8 != 0) {
                    throw new ipe67y(194, ipe67d.a("Illegal encryption key size."));
                }
                byte[] sessionKey = new byte[keySize / 8];
                ipe67ei random = new ipe67ei();
                // The IV is 8 bytes for every algorithm, although the ipe67ee.f routine is not
                // given it.
                random.a(iv);
                random.a(sessionKey);


                // The routine chosen here must agree with the identifier written into the envelope
                // below, because decryption dispatches on that identifier.
                if (algorithm.c(ipe67d.a(ipe67ee.d))) {
                    encryptedContent = ipe67fd.b(data, sessionKey, iv);
                } else if (algorithm.c(ipe67d.a(ipe67ee.c))) {
                    encryptedContent = ipe67p.b(data, sessionKey, iv, keySize);
                } else if (algorithm.c(ipe67d.a(ipe67ee.e))) {
                    encryptedContent = ipe67ga.b(data, sessionKey, iv);
                } else if (algorithm.c(ipe67d.a(ipe67ee.f))) {
                    encryptedContent = ipe67q.b(data, sessionKey);
                } else {
                    throw new ipe67y(194, ipe67d.a(ipe67d.a("Unsupported symmetric algorithm "), algorithm));
                }

                int keyIndex;
                // The same session key is encrypted once for each recipient, so any one
                // recipient's private key can recover it.
                for (keyIndex = 0; keyIndex < count; keyIndex++) {
                    encryptedKeys[keyIndex] = ipe67dn.a(sessionKey, publicKeys[keyIndex].xz.vi, publicKeys[keyIndex].ya.vi, false);
                }


                ipe67e8 contentInfo = new ipe67e8();
                contentInfo.xx.vj = ipe67ee.g;
                ipe67fq envelope = new ipe67fq();
                envelope.xu.vh = 0;

                int recipientIndex;
                for (recipientIndex = 0; recipientIndex < count; recipientIndex++) {
                    ipe67ep recipient = new ipe67ep();
                    recipient.d.vk = encryptedKeys[recipientIndex];
                    recipient.xp.vh = 0;
                    // The decryptor matches this issuer and serial against the serial and issuer
                    // it is given.
                    recipient.xq.xj = parsedCerts[recipientIndex].yf.d;
                    recipient.xq.xk = parsedCerts[recipientIndex].yf.ye;

                    recipient.c.xn.vj = ipe67ee.a;
                    recipient.c.xn.vj = ipe67ee.a;
                    recipient.c.xo = new ipe67f3();
                    recipient.xp.vh = 0;
                    envelope.xv.a(recipient);
                }


                envelope.c.xs.vj = ipe67ee.b;
                envelope.c.xt.xn.vj = algorithm;

                // ipe67ee.c stores an ipe67f9 holding both the IV and the key size, because
                // decryption reads the effective key size back from it. The other algorithms store
                // only the IV, as an ipe67gl.
                ipe67fw parameters = null;
                if (algorithm.c(ipe67d.a(ipe67ee.c))) {
                    parameters = new ipe67f9();
                    ((ipe67f9)parameters).xm.vk = iv;
                    ((ipe67f9)parameters).a(keySize);
                } else {
                    parameters = new ipe67gl(iv);
                }


                // ipe67ee.f writes no IV; its existing parameters element is only marked absent.
                if (algorithm.c(ipe67d.a(ipe67ee.f))) {
                    envelope.c.xt.xo.a(false);
                } else {
                    envelope.c.xt.xo = parameters;
                }

                envelope.c.c.vk = encryptedContent;
                contentInfo.xy.xw = envelope;

                return contentInfo.b();
            } catch (Exception ex) {
                if (ex is ipe67y) {
                    throw (ipe67y)ex;
                }
                throw new ipe67y(220, ipe67d.a(ipe67d.a("Unable to encrypt message: "), ipe67y.a(ex)));
            }
        }

        /// <summary>
        /// Opens an envelope built as above, using the private key of one recipient selected by
        /// serial number and issuer, and returns the decrypted content.
        /// </summary>
        public static byte[] a(byte[] encrypted, byte[] privateExponent, byte[] modulus, ipe67d issuer, byte[] serialNumber) {
            try {
                ipe67e8 contentInfo = new ipe67e8();
                try {
                    contentInfo.a(encrypted);
                } catch (Exception) {
                    throw new ipe67y(193, ipe67d.a("Data is not valid PKCS7 encrypted data."));
                }

                if (!(contentInfo.xy.xw is ipe67fq)) {
                    throw new ipe67y(193, ipe67d.a("Data is not encrypted data!"));
                }

                ipe67fq envelope = (ipe67fq)contentInfo.xy.xw;
                if (!envelope.c.xs.vj.c(ipe67d.a(ipe67ee.b))) {
                    throw new ipe67y(193, ipe67d.a("Unrecognized encrypted content type."));
                }

                // Only the four identifiers the encryptor produces are accepted; any other throws
                // code 194 before any key work.
                ipe67d algorithm = envelope.c.xt.xn.vj;
                if (!algorithm.c(ipe67d.a(ipe67ee.d)) && !algorithm.c(ipe67d.a(ipe67ee.c)) && !algorithm.c(ipe67d.a(ipe67ee.f)) && !algorithm.c(ipe67d.a(ipe67ee.e))) {
                    throw new ipe67y(194, ipe67d.a("Unrecognized encryption algorithm."));
                }

                ipe67fw parameters = envelope.c.xt.xo;
                byte[] iv = null;
                int effectiveKeySize = 0;
                // ipe67ee.d and ipe67ee.e take the IV as the raw content bytes of the parameters.
                // ipe67ee.c re-encodes the parameters as an ipe67f9 to get both the IV and the key
                // size. ipe67ee.f leaves iv null.
                if (algorithm.c(ipe67d.a(ipe67ee.d)) || algorithm.c(ipe67d.a(ipe67ee.e))) {
                    iv = parameters.ve;
                } else if (algorithm.c(ipe67d.a(ipe67ee.c))) {
                    byte[] encodedParameters = parameters.b();
                    ipe67f9 rc2Parameters = new ipe67f9();
                    rc2Parameters.a(encodedParameters);
                    iv = rc2Parameters.xm.vk;
                    effectiveKeySize = rc2Parameters.a();
                }

                // The ipe67ee.f test comes first, so the null iv of that algorithm is never read;
                // every other algorithm needs an 8-byte IV.
                if (!algorithm.c(ipe67d.a(ipe67ee.f)) && iv.Length != 8) {
                    throw new ipe67y(192, ipe67d.a("Length of initialization vector must be 8."));
                }




                if (envelope.xv.a() == 0) {
                    throw new ipe67y(192, ipe67d.a("No RecipientInfos specified!"));
                }

                int matchIndex = -1;
                ipe67ep recipient = null;
                int index;
                for (index = 0; index < envelope.xv.a(); index++) {
                    byte[] serialBytes = envelope.xv.a(index).xq.xk.vi;
                    // Each recipient's serial passes through ipe67ej before the byte comparison,
                    // so serialNumber must be in the form that ipe67ej.d() produces.
                    ipe67ej serial = new ipe67ej(serialBytes);
                    byte[] recipientSerial = serial.d();

                    if (a(recipientSerial, serialNumber)) {
                        matchIndex = index;
                        bool issuerMatches = false;
                        // An RDN matches when issuer.f does not return -1 for any of its attribute
                        // values. An RDN with no attributes never matches, and one matching RDN is
                        // enough.
                        ipe67i names = envelope.xv.a(index).xq.xj.xi.xh;

                        int nameIndex;
                        for (nameIndex = 0; nameIndex < names.c(); nameIndex++) {
                            ipe67h rdn = (ipe67h)names.d(nameIndex);
                            ipe67i attributes = rdn.xg;


                            bool allFound = attributes.c() > 0;

                            int attributeIndex;
                            for (attributeIndex = 0; attributeIndex < attributes.c(); attributeIndex++) {
                                ipe67ae attribute = (ipe67ae)attributes.d(attributeIndex);
                                ipe67d value = ipe67b5.b(attribute.xb.ve);
                                if (issuer.f(ipe67d.a(value)) == -1) {
                                    allFound = false;
                                }
                            }

                            issuerMatches |= allFound;
                        }

                        if (issuerMatches) {
                            recipient = envelope.xv.a(index);
                            break;
                        }
                    }
                }

                // Without an issuer match, the last recipient whose serial matched is used,
                // because matchIndex is overwritten on each serial match: if entries 0 and 2 match
                // by serial only, entry 2 is chosen.
                if (recipient == null && matchIndex != -1) {
                    recipient = envelope.xv.a(matchIndex);
                }

                if (recipient == null) {
                    throw new ipe67y(201, ipe67d.a("This certificate cannot be used to decrypt this message. Please try another certificate."));
                }

                if (!recipient.c.xn.vj.c(ipe67d.a(ipe67ee.a))) {
                    throw new ipe67y(194, ipe67d.a("Unrecognized secret key encryption algorithm. Please use RSA."));
                }

                byte[] encryptedKey = recipient.d.vk;
                // The session key is recovered with the caller's private key parts and then used
                // with the IV and key size read from the parameters above.
                byte[] sessionKey = ipe67dn.a(encryptedKey, modulus, privateExponent);

                if (algorithm.c(ipe67d.a(ipe67ee.d))) {
                    return ipe67fd.a(envelope.c.c.vk, sessionKey, iv);
                }
                if (algorithm.c(ipe67d.a(ipe67ee.c))) {
                    return ipe67p.a(envelope.c.c.vk, sessionKey, iv, effectiveKeySize);
                }
                if (algorithm.c(ipe67d.a(ipe67ee.e))) {
                    return ipe67ga.a(envelope.c.c.vk, sessionKey, iv);
                }
                if (algorithm.c(ipe67d.a(ipe67ee.f))) {
                    return ipe67q.a(envelope.c.c.vk, sessionKey);
                }

                return null;
            } catch (ipe67gc asnError) {
                throw new ipe67y(192, ipe67d.a(ipe67d.a("Unable to decrypt message: "), ipe67y.a((Exception)asnError)));
            } catch (Exception ex) {
                if (ex is ipe67y) {
                    throw (ipe67y)ex;
                }
                throw new ipe67y(192, ipe67d.a(ipe67d.a("Unable to decrypt message: "), ipe67y.a(ex)));
            }
        }
    }

    /// <summary>
    /// Wraps an ipe67f7 store and caches in parsedKey a key parsed from store.al() on first use;
    /// the cached key is reused until b(byte[]) or h() clears it.
    /// </summary>
    class ipe67fk {

        private ipe67f7 store = new ipe67f7(null, new object());
        private ipe67gk parsedKey = null;

        public void a(int value) {
            this.store.a(value);
        }

        public int f() {
            int value = this.store.ae();
            return value;
        }

        public void b(byte[] value) {
            this.parsedKey = null;
            this.store.b(value);
        }

        public byte[] g() {
            byte[] value = this.store.ai();
            return value;
        }

        public void a(string value) {
            this.store.c(value);
        }

        public string i() {
            string value = this.store.ar();
            return value;
        }


        public void b(string value) {
            this.store.c(ipe67d.a(value));
        }

        public string b() {
            string value = ipe67d.a(this.store.an());
            return value;
        }

        /// <summary>
        /// Returns a new array in reverse byte order, so {1,2,3} gives {3,2,1}, and callers never
        /// alter the cached key's arrays.
        /// </summary>
        private static byte[] Reverse(byte[] data) {
            byte[] reversed = new byte[data.Length];
            int index;
            for (index = 0; index < data.Length; index++) {
                reversed[index] = data[data.Length - 1 - index];
            }
            byte[] result = reversed;

            return result;
        }

        private void LoadKey() {
            byte[] keyBlob = this.store.al();
            // If parsing yields null, parsedKey stays null and the next accessor tries to parse
            // again.
            this.parsedKey = ipe67b0.a(keyBlob, keyBlob.Length);
        }

        /// <summary>
        /// Returns parsedKey.i in reverse order, or null when no key could be parsed; c() does the
        /// same for parsedKey.c.
        /// </summary>
        public byte[] j() {
            if (this.parsedKey == null) {
                this.LoadKey();
            }
            byte[] value;
            if (this.parsedKey == null) {
                value = null;
            } else {
                value = Reverse(this.parsedKey.i);
            }

            return value;
        }

        public byte[] c() {
            if (this.parsedKey == null) {
                this.LoadKey();
            }
            byte[] value;
            if (this.parsedKey == null) {
                value = null;
            } else {
                value = Reverse(this.parsedKey.c);
            }

            return value;
        }

        /// <summary>
        /// True only when a key was parsed and its i part is present.
        /// </summary>
        public bool e() {
            if (this.parsedKey == null) {
                this.LoadKey();
            }
            bool hasValue;
            if (this.parsedKey == null) {
                hasValue = false;
            } else if (this.parsedKey.i == null) {
                hasValue = false;
            } else {
                hasValue = true;
            }

            return hasValue;
        }

        /// <summary>
        /// Makes the next accessor parse the key again from the store.
        /// </summary>
        public void h() {
            this.parsedKey = null;
        }

        public byte[] d() {
            byte[] value = this.store.ao();
            return value;
        }
    }

    class ipe67p {

        /// <summary>
        /// RC2 with PKCS7 padding; KeySize is set in bits before the transform is created, and the
        /// provider rejects sizes outside its legal range, so an unsupported keySize fails here.
        /// </summary>
        public static byte[] b(byte[] data, byte[] key, byte[] iv, int keySize) {
            ICryptoTransform transform = null;
            SymmetricAlgorithm algorithm = new RC2CryptoServiceProvider();
            algorithm.KeySize = keySize;
            algorithm.Padding = PaddingMode.PKCS7;
            transform = algorithm.CreateEncryptor(key, iv);
            byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
            return result;
        }

        /// <summary>
        /// Decryption must use the same key size as encryption, which is why the envelope stores
        /// that size in its ipe67f9 parameters.
        /// </summary>
        public static byte[] a(byte[] data, byte[] key, byte[] iv, int keySize) {
            ICryptoTransform transform = null;
            SymmetricAlgorithm algorithm = new RC2CryptoServiceProvider();
            algorithm.KeySize = keySize;
            algorithm.Padding = PaddingMode.PKCS7;
            transform = algorithm.CreateDecryptor(key, iv);
            byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
            return result;
        }
    }
}
