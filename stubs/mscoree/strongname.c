/* Stands in for the .NET Framework runtime's strong-name check in mscoree.dll, which Mono on Linux lacks:
 * StrongNameSignatureVerificationEx, as 067 (SignTools), 062 (StrongNameHelper) and 085 (PEPDynamicEnvFields)
 * call it for an assembly file.
 *   A file that is no CLI image, or carries no strong-name signature (no signature directory in its CLI
 *   header, the signed flag unset, or no public key in its Assembly table), is not verified.
 *   A signed file is verified against its own public key (ECMA-335 II.6.2.1.3): the hash (the public key's
 *   hash algorithm, SHA-1 by default) covers the headers up to the end of the section table, with the
 *   checksum and the certificate directory entry taken as zeros, and each section's raw data but the
 *   signature blob; the signature is RSA PKCS#1 v1.5 with the key's modulus and exponent (OpenSSL's
 *   libcrypto). No verification is ever skipped, so the force flag changes nothing.
 * Mono finds it as libmscoree.so beside the program (its name for "mscoree.dll"). The path comes as UTF-16
 * (CharSet.Unicode); the result is 1 or 0 as an int, read right both as BOOL and as BOOLEAN, and
 * pfWasVerified is written as one byte (the callers pass it zeroed, as BOOL or BOOLEAN). */
#define OPENSSL_API_COMPAT 0x10100000L
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <openssl/bn.h>
#include <openssl/evp.h>
#include <openssl/objects.h>
#include <openssl/rsa.h>

typedef struct { const unsigned char *p; size_t n; } image_t;

static uint32_t u16(const unsigned char *p) { return p[0] | (p[1] << 8); }
static uint32_t u32(const unsigned char *p) { return p[0] | (p[1] << 8) | (p[2] << 16) | ((uint32_t)p[3] << 24); }

/* File offset of an RVA through the section table, or 0 when no section holds it. */
static size_t rva_offset(const unsigned char *sections, int count, uint32_t rva)
{
    for (int i = 0; i < count; i++) {
        const unsigned char *s = sections + i * 40;
        uint32_t va = u32(s + 12), size = u32(s + 8) > u32(s + 16) ? u32(s + 8) : u32(s + 16);
        if (rva >= va && rva < va + size)
            return rva - va + u32(s + 20);
    }
    return 0;
}

/* ECMA-335 II.24.2.6: the size of a simple index into table t, and of a coded index over the tables given. */
static uint32_t rows[64];
static int index_size(int t) { return rows[t] < 0x10000 ? 2 : 4; }
static int coded_size(int bits, const int *tables, int count)
{
    for (int i = 0; i < count; i++)
        if (tables[i] >= 0 && rows[tables[i]] >= (1u << (16 - bits)))
            return 4;
    return 2;
}

/* The public key blob of the Assembly table's row (its blob heap entry), or NULL with none. */
static const unsigned char *assembly_public_key(image_t im, size_t metadata, uint32_t *length)
{
    const unsigned char *root = im.p + metadata;
    if (metadata + 16 > im.n || u32(root) != 0x424A5342)
        return NULL;
    size_t at = 16 + ((u32(root + 12) + 3) & ~3u);
    int streams = u16(root + at + 2);
    const unsigned char *tables = NULL, *blob = NULL;
    uint32_t blob_size = 0;
    at += 4;
    for (int i = 0; i < streams && metadata + at + 8 < im.n; i++) {
        const unsigned char *h = root + at;
        const char *name = (const char *)h + 8;
        if (!strcmp(name, "#~") || !strcmp(name, "#-"))
            tables = root + u32(h);
        else if (!strcmp(name, "#Blob"))
            blob = root + u32(h), blob_size = u32(h + 4);
        at += 8 + ((strlen(name) + 4) & ~3u);
    }
    if (!tables || !blob)
        return NULL;

    int heaps = tables[6];
    int str = heaps & 1 ? 4 : 2, guid = heaps & 2 ? 4 : 2, bl = heaps & 4 ? 4 : 2;
    uint64_t valid = (uint64_t)u32(tables + 8) | ((uint64_t)u32(tables + 12) << 32);
    const unsigned char *p = tables + 24;
    memset(rows, 0, sizeof rows);
    for (int t = 0; t < 64; t++)
        if (valid & ((uint64_t)1 << t))
            rows[t] = u32(p), p += 4;
    if (heaps & 0x40)
        p += 4;
    if (!rows[0x20])
        return NULL;

    static const int resolution_scope[] = { 0x00, 0x1A, 0x23, 0x01 }, type_def_or_ref[] = { 0x02, 0x01, 0x1B },
        member_ref_parent[] = { 0x02, 0x01, 0x1A, 0x06, 0x1B }, has_constant[] = { 0x04, 0x08, 0x17 },
        has_custom_attribute[] = { 0x06, 0x04, 0x01, 0x02, 0x08, 0x09, 0x0A, 0x00, 0x0E, 0x17, 0x14, 0x11, 0x1A, 0x1B,
                                   0x20, 0x23, 0x26, 0x27, 0x28, 0x2A, 0x2C, 0x2B },
        custom_attribute_type[] = { -1, -1, 0x06, 0x0A, -1 }, has_field_marshal[] = { 0x04, 0x08 },
        has_decl_security[] = { 0x02, 0x06, 0x20 }, has_semantics[] = { 0x14, 0x17 }, method_def_or_ref[] = { 0x06, 0x0A },
        member_forwarded[] = { 0x04, 0x06 };
    int rs = coded_size(2, resolution_scope, 4), tdr = coded_size(2, type_def_or_ref, 3),
        mrp = coded_size(3, member_ref_parent, 5), hc = coded_size(2, has_constant, 3),
        hca = coded_size(5, has_custom_attribute, 22), cat = coded_size(3, custom_attribute_type, 5),
        hfm = coded_size(1, has_field_marshal, 2), hds = coded_size(2, has_decl_security, 3),
        hs = coded_size(1, has_semantics, 2), mdr = coded_size(1, method_def_or_ref, 2), mf = coded_size(1, member_forwarded, 2);
    /* Row sizes of tables 0x00 to 0x1F, which come before the Assembly table (0x20). */
    int size[32] = {
        2 + str + 3 * guid, rs + 2 * str, 4 + 2 * str + tdr + index_size(0x04) + index_size(0x06), index_size(0x04),
        2 + str + bl, index_size(0x06), 8 + str + bl + index_size(0x08), index_size(0x08),
        4 + str, index_size(0x02) + tdr, mrp + str + bl, 2 + hc + bl,
        hca + cat + bl, hfm + bl, 2 + hds + bl, 6 + index_size(0x02),
        4 + index_size(0x04), bl, index_size(0x02) + index_size(0x14), index_size(0x14),
        2 + str + tdr, index_size(0x02) + index_size(0x17), index_size(0x17), 2 + str + bl,
        2 + index_size(0x06) + hs, index_size(0x02) + 2 * mdr, str, bl,
        2 + mf + str + index_size(0x1A), 4 + index_size(0x04), 8, 4 };
    for (int t = 0; t < 32; t++)
        p += (size_t)rows[t] * size[t];
    p += 16;
    uint32_t key = bl == 4 ? u32(p) : u16(p);
    if (key == 0 || key >= blob_size)
        return NULL;
    const unsigned char *b = blob + key;
    if (!(b[0] & 0x80))
        *length = b[0], b += 1;
    else if ((b[0] & 0xC0) == 0x80)
        *length = ((b[0] & 0x3F) << 8) | b[1], b += 2;
    else
        *length = ((uint32_t)(b[0] & 0x1F) << 24) | (b[1] << 16) | (b[2] << 8) | b[3], b += 4;
    return *length ? b : NULL;
}

static int verify(image_t im)
{
    const unsigned char *f = im.p;
    if (im.n < 64 || u16(f) != 0x5A4D)
        return 0;
    size_t pe = u32(f + 60);
    if (pe + 24 > im.n || u32(f + pe) != 0x4550)
        return 0;
    int count = u16(f + pe + 6);
    size_t opt = pe + 24, optsize = u16(f + pe + 20);
    size_t dirs = opt + (u16(f + opt) == 0x20B ? 112 : 96), end = opt + optsize + (size_t)count * 40;
    if (end > im.n || dirs + 15 * 8 > opt + optsize)
        return 0;
    const unsigned char *sections = f + opt + optsize;

    size_t cli = rva_offset(sections, count, u32(f + dirs + 14 * 8));
    if (!cli || cli + 40 > im.n || !(u32(f + cli + 16) & 0x8))
        return 0;
    size_t metadata = rva_offset(sections, count, u32(f + cli + 8));
    size_t sig = rva_offset(sections, count, u32(f + cli + 32));
    uint32_t sig_size = u32(f + cli + 36), key_size = 0;
    if (!metadata || !sig || !sig_size || sig + sig_size > im.n)
        return 0;
    const unsigned char *key = assembly_public_key(im, metadata, &key_size);
    /* SigAlgID, HashAlgID, cbPublicKey, then PUBLICKEYBLOB: BLOBHEADER (8) and RSAPUBKEY ("RSA1", bitlen, pubexp). */
    if (!key || key_size < 32 || u32(key + 8) + 12 > key_size || key[12] != 0x06 || u32(key + 20) != 0x31415352)
        return 0;
    uint32_t bits = u32(key + 24), bytes = bits / 8;
    if (bytes != sig_size || 32 + bytes > key_size)
        return 0;

    const EVP_MD *md;
    switch (u32(key + 4)) {
    case 0x800C: md = EVP_sha256(); break;
    case 0x800D: md = EVP_sha384(); break;
    case 0x800E: md = EVP_sha512(); break;
    default: md = EVP_sha1(); break;
    }
    unsigned char *headers = malloc(end), digest[EVP_MAX_MD_SIZE];
    unsigned int digest_size = 0;
    memcpy(headers, f, end);
    memset(headers + opt + 64, 0, 4);
    memset(headers + dirs + 4 * 8, 0, 8);
    EVP_MD_CTX *ctx = EVP_MD_CTX_new();
    EVP_DigestInit_ex(ctx, md, NULL);
    EVP_DigestUpdate(ctx, headers, end);
    free(headers);
    for (int i = 0; i < count; i++) {
        size_t start = u32(sections + i * 40 + 20), length = u32(sections + i * 40 + 16);
        if (start + length > im.n)
            length = start < im.n ? im.n - start : 0;
        if (sig >= start && sig < start + length) {
            EVP_DigestUpdate(ctx, f + start, sig - start);
            if (sig + sig_size < start + length)
                EVP_DigestUpdate(ctx, f + sig + sig_size, start + length - sig - sig_size);
        } else {
            EVP_DigestUpdate(ctx, f + start, length);
        }
    }
    EVP_DigestFinal_ex(ctx, digest, &digest_size);
    EVP_MD_CTX_free(ctx);

    /* The key's modulus and the signature are stored little-endian. */
    unsigned char *modulus = malloc(bytes), *signature = malloc(bytes);
    for (uint32_t i = 0; i < bytes; i++) {
        modulus[i] = key[32 + bytes - 1 - i];
        signature[i] = f[sig + bytes - 1 - i];
    }
    RSA *rsa = RSA_new();
    BIGNUM *exponent = BN_new();
    BN_set_word(exponent, u32(key + 28));
    RSA_set0_key(rsa, BN_bin2bn(modulus, bytes, NULL), exponent, NULL);
    int ok = RSA_verify(EVP_MD_type(md), digest, digest_size, signature, bytes, rsa) == 1;
    RSA_free(rsa);
    free(modulus);
    free(signature);
    return ok;
}

int StrongNameSignatureVerificationEx(const uint16_t *wszFilePath, unsigned char fForceVerification, unsigned char *pfWasVerified)
{
    char path[4096];
    size_t n = 0;
    (void)fForceVerification;
    for (const uint16_t *w = wszFilePath; w && *w && n + 4 < sizeof path; w++) {
        uint32_t c = *w;
        if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++w - 0xDC00);
        if (c < 0x80) {
            path[n++] = c;
        } else if (c < 0x800) {
            path[n++] = 0xC0 | (c >> 6), path[n++] = 0x80 | (c & 0x3F);
        } else if (c < 0x10000) {
            path[n++] = 0xE0 | (c >> 12), path[n++] = 0x80 | ((c >> 6) & 0x3F), path[n++] = 0x80 | (c & 0x3F);
        } else {
            path[n++] = 0xF0 | (c >> 18), path[n++] = 0x80 | ((c >> 12) & 0x3F);
            path[n++] = 0x80 | ((c >> 6) & 0x3F), path[n++] = 0x80 | (c & 0x3F);
        }
    }
    path[n] = 0;

    int ok = 0;
    FILE *file = fopen(path, "rb");
    if (file) {
        fseek(file, 0, SEEK_END);
        long size = ftell(file);
        unsigned char *data = size > 0 ? malloc(size) : NULL;
        fseek(file, 0, SEEK_SET);
        if (data && fread(data, 1, size, file) == (size_t)size)
            ok = verify((image_t){ data, (size_t)size });
        free(data);
        fclose(file);
    }
    if (pfWasVerified)
        *pfWasVerified = ok;
    return ok;
}
