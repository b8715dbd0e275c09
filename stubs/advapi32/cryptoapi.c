/* Stands in for the Windows CryptoAPI of advapi32.dll, which Mono on Linux lacks, for the calls that
 * 067's Encryption makes (Sage.Zenvato.Common.CryptoApi): the company's encrypted fields (the user
 * rows among them) are RC4 under a key derived from the MD5 hash of a key phrase.
 *   CryptAcquireContext  - a provider handle; the Enhanced and AES providers derive 128-bit keys by
 *                          default, the Base provider 40-bit ones.
 *   CryptCreateHash      - CALG_MD5 only; CryptHashData adds data to it.
 *   CryptDeriveKey       - CALG_RC4 from the hash: the key length is the upper 16 bits of the flags
 *                          (bits), or the provider's default; a 40-bit key gets the provider's
 *                          11 zero bytes of salt, as the Windows providers do.
 *   CryptEncrypt/Decrypt - RC4 in place (the length is unchanged; with no buffer the length is just
 *                          reported); a final call sets the key back to its start.
 *   CryptDestroyHash/CryptDestroyKey/CryptReleaseContext free the handles.
 * Mono finds it as libadvapi32.so beside the program (its name for "advapi32.dll"). */
#include <errno.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define CALG_MD5 0x8003
#define CALG_RC4 0x6801
#define NTE_BAD_ALGID 0x80090008u

typedef struct { int default_bits; } prov_t;
typedef struct { uint32_t s[4]; uint64_t len; unsigned char buf[64]; size_t n; int done; unsigned char digest[16]; } md5_t;
typedef struct { unsigned char key[16]; int keylen; unsigned char S[256]; int i, j; } rc4_t;

/* ---- MD5 (RFC 1321) ---- */
static const uint32_t K[64] = {
  0xd76aa478,0xe8c7b756,0x242070db,0xc1bdceee,0xf57c0faf,0x4787c62a,0xa8304613,0xfd469501,
  0x698098d8,0x8b44f7af,0xffff5bb1,0x895cd7be,0x6b901122,0xfd987193,0xa679438e,0x49b40821,
  0xf61e2562,0xc040b340,0x265e5a51,0xe9b6c7aa,0xd62f105d,0x02441453,0xd8a1e681,0xe7d3fbc8,
  0x21e1cde6,0xc33707d6,0xf4d50d87,0x455a14ed,0xa9e3e905,0xfcefa3f8,0x676f02d9,0x8d2a4c8a,
  0xfffa3942,0x8771f681,0x6d9d6122,0xfde5380c,0xa4beea44,0x4bdecfa9,0xf6bb4b60,0xbebfbc70,
  0x289b7ec6,0xeaa127fa,0xd4ef3085,0x04881d05,0xd9d4d039,0xe6db99e5,0x1fa27cf8,0xc4ac5665,
  0xf4292244,0x432aff97,0xab9423a7,0xfc93a039,0x655b59c3,0x8f0ccc92,0xffeff47d,0x85845dd1,
  0x6fa87e4f,0xfe2ce6e0,0xa3014314,0x4e0811a1,0xf7537e82,0xbd3af235,0x2ad7d2bb,0xeb86d391};
static const int R[64] = {7,12,17,22,7,12,17,22,7,12,17,22,7,12,17,22,5,9,14,20,5,9,14,20,5,9,14,20,5,9,14,20,
  4,11,16,23,4,11,16,23,4,11,16,23,4,11,16,23,6,10,15,21,6,10,15,21,6,10,15,21,6,10,15,21};

static void md5_block(md5_t *m, const unsigned char *p)
{
  uint32_t w[16], a = m->s[0], b = m->s[1], c = m->s[2], d = m->s[3], f, t;
  int i, g;
  for (i = 0; i < 16; i++) w[i] = p[i*4] | (p[i*4+1] << 8) | (p[i*4+2] << 16) | ((uint32_t)p[i*4+3] << 24);
  for (i = 0; i < 64; i++) {
    if (i < 16) { f = (b & c) | (~b & d); g = i; }
    else if (i < 32) { f = (d & b) | (~d & c); g = (5*i + 1) % 16; }
    else if (i < 48) { f = b ^ c ^ d; g = (3*i + 5) % 16; }
    else { f = c ^ (b | ~d); g = (7*i) % 16; }
    t = d; d = c; c = b;
    f = a + f + K[i] + w[g];
    b = b + ((f << R[i]) | (f >> (32 - R[i])));
    a = t;
  }
  m->s[0] += a; m->s[1] += b; m->s[2] += c; m->s[3] += d;
}

static void md5_update(md5_t *m, const unsigned char *p, size_t len)
{
  m->len += len;
  while (len--) { m->buf[m->n++] = *p++; if (m->n == 64) { md5_block(m, m->buf); m->n = 0; } }
}

static void md5_final(md5_t *m)
{
  uint64_t bits = m->len * 8; unsigned char pad = 0x80, z = 0; int i;
  if (m->done) return;
  md5_update(m, &pad, 1);
  while (m->n != 56) md5_update(m, &z, 1);
  for (i = 0; i < 8; i++) { unsigned char c = (unsigned char)(bits >> (8*i)); m->buf[m->n++] = c; }
  md5_block(m, m->buf);
  for (i = 0; i < 16; i++) m->digest[i] = (unsigned char)(m->s[i/4] >> (8*(i%4)));
  m->done = 1;
}

/* ---- RC4 ---- */
static void rc4_reset(rc4_t *k)
{
  int i, j = 0; unsigned char t;
  for (i = 0; i < 256; i++) k->S[i] = (unsigned char)i;
  for (i = 0; i < 256; i++) { j = (j + k->S[i] + k->key[i % k->keylen]) & 255; t = k->S[i]; k->S[i] = k->S[j]; k->S[j] = t; }
  k->i = k->j = 0;
}

static void rc4_apply(rc4_t *k, unsigned char *p, uint32_t len)
{
  unsigned char t;
  while (len--) {
    k->i = (k->i + 1) & 255; k->j = (k->j + k->S[k->i]) & 255;
    t = k->S[k->i]; k->S[k->i] = k->S[k->j]; k->S[k->j] = t;
    *p++ ^= k->S[(k->S[k->i] + k->S[k->j]) & 255];
  }
}

/* ---- the API ---- */
static int acquire(void **phProv, const char *provider, uint32_t provType)
{
  prov_t *p = calloc(1, sizeof *p);
  if (!p) { errno = ENOMEM; return 0; }
  p->default_bits = (provType == 24 || (provider && strstr(provider, "Enhanced"))) ? 128 : 40;
  *phProv = p;
  return 1;
}

/* Mono hands strings to a CharSet.Auto import as UTF-8 on Linux; both spellings are served. */
int CryptAcquireContext(void **phProv, const char *container, const char *provider, uint32_t provType, uint32_t flags)
{ (void)container; (void)flags; return acquire(phProv, provider, provType); }
int CryptAcquireContextA(void **phProv, const char *container, const char *provider, uint32_t provType, uint32_t flags)
{ (void)container; (void)flags; return acquire(phProv, provider, provType); }

int CryptCreateHash(void *hProv, uint32_t algId, void *hKey, uint32_t flags, void **phHash)
{
  md5_t *m;
  (void)hProv; (void)hKey; (void)flags;
  if (algId != CALG_MD5) { errno = (int)NTE_BAD_ALGID; return 0; }
  m = calloc(1, sizeof *m);
  if (!m) { errno = ENOMEM; return 0; }
  m->s[0] = 0x67452301; m->s[1] = 0xefcdab89; m->s[2] = 0x98badcfe; m->s[3] = 0x10325476;
  *phHash = m;
  return 1;
}

int CryptHashData(void *hHash, const unsigned char *data, uint32_t len, uint32_t flags)
{ (void)flags; md5_update((md5_t *)hHash, data, len); return 1; }

int CryptDeriveKey(void *hProv, uint32_t algId, void *hBaseData, uint32_t flags, void **phKey)
{
  md5_t *m = hBaseData; rc4_t *k; int bits = (int)(flags >> 16);
  if (algId != CALG_RC4) { errno = (int)NTE_BAD_ALGID; return 0; }
  if (bits == 0) bits = ((prov_t *)hProv)->default_bits;
  md5_final(m);
  k = calloc(1, sizeof *k);
  if (!k) { errno = ENOMEM; return 0; }
  memcpy(k->key, m->digest, (size_t)bits / 8);   /* the rest stays zero: the salt of a short key */
  k->keylen = 16;
  rc4_reset(k);
  *phKey = k;
  return 1;
}

static int crypt(void *hKey, int final, unsigned char *data, uint32_t *len)
{
  rc4_t *k = hKey;
  if (data) rc4_apply(k, data, *len);
  if (final) rc4_reset(k);
  return 1;
}

int CryptEncrypt(void *hKey, void *hHash, int final, uint32_t flags, unsigned char *data, uint32_t *len, uint32_t bufLen)
{ (void)hHash; (void)flags; (void)bufLen; return crypt(hKey, final, data, len); }

int CryptDecrypt(void *hKey, void *hHash, int final, uint32_t flags, unsigned char *data, uint32_t *len)
{ (void)hHash; (void)flags; return crypt(hKey, final, data, len); }

int CryptDestroyHash(void *hHash) { free(hHash); return 1; }
int CryptDestroyKey(void *hKey) { free(hKey); return 1; }
int CryptReleaseContext(void *hProv, uint32_t flags) { (void)flags; free(hProv); return 1; }
